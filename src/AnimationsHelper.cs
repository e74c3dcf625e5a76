/*
 * Drives a character's animation through one of two back ends. When a child Animator exists,
 * SetBool and SetTrigger pass straight to it. Otherwise the name is looked up in actions, its clip
 * is played on the legacy Animation component, and its events are broadcast. currentAction holds
 * the action last started immediately, and PlayAnimation reads its mustEnd flag to decide whether
 * a new action may cut in or must wait in the queue.
 */
using UnityEngine;

[System.Serializable]
public class CharacterAction
{
    [System.Serializable]
    public class AnimationEvent
    {
        public GameObject go;
        public string functionName;
        public float delay;
    }
    public string name;
    public string animationName;
    public float speed=1;
    public bool interrupt;
    public bool mustEnd;
    public float blendTime;
    public AnimationEvent[] events;

    //вызывает ивенты
    public void Act()
    {
        foreach (AnimationEvent ev in events)
        {
            // Sends functionName by name to go and all its children as soon as Act runs.
            ev.go.BroadcastMessage(ev.functionName);
        }
    }
}

public class AnimationsHelper : MonoBehaviour
{
    public Animator animator;
    public Animation animation;
    public GameObject target;
    public CharacterAction[] actions;
    public CharacterAction currentAction;

    private void Awake()
    {
        animator = GetComponentInChildren<Animator>();
        animation = GetComponentInChildren<Animation>();
        // The Animator wins when both components exist.
        if(animator!=null)
        {
            target = animator.gameObject;
        }
        else if(animation!=null)
        {
            target = animation.gameObject;
        }
    }
    private void Update()
    {
        // Only the legacy path needs this: once the current clip has stopped, currentAction is
        // reset to the action whose clip is the Animation's default clip.
        if(animator==null)
        if(!animation.IsPlaying(currentAction.animationName))
        {
            //костыль на возврат событий
            foreach (var currAction in actions)
            {
                if(currAction.animationName==animation.clip.name)
                {
                    currentAction = currAction;
                    break;
                }
            }
        }
    }
    //устанавливает значение для параметра анимации
    public void SetBool(string _name,bool value)
    {
        if(animator!=null)
        animator.SetBool(_name, value);
        else
        {
            ApplyAction(_name);
        }
    
    }
    //устанавливает триггер для параметра анимации
    public void SetTrigger(string _name)
    {
        if (animator != null)
            animator.SetTrigger(_name);
        else
        {
            ApplyAction(_name);
        }
    }

    //вызывает действие анимации
    private void ApplyAction(string _name)
    {
        for (int i = 0; i < actions.Length; i++)
        {
            if(actions[i].name==_name)
            {
                // Act runs even when the clip was only queued, so events fire at once rather than
                // when that clip starts; currentAction moves only on an immediate play.
                if(PlayAnimation(actions[i]))
                {
                    currentAction = actions[i];
                }
                actions[i].Act();
                break;
            }
        }
    }

    //проигрывает анимацию действия
    private bool PlayAnimation(CharacterAction action)
    {
        // Events without a target default to the Animation's object; this runs before Act, so
        // those broadcasts have a receiver.
        foreach (CharacterAction.AnimationEvent ev in action.events)
        {
            if (ev.go==null)
            {
                ev.go = animation.gameObject;
            }
        }
        // Cuts in only if the new action allows interrupting and the running one need not finish;
        // a queued clip keeps its previous speed.
        if (action.interrupt && currentAction.mustEnd==false)
        {
            animation[action.animationName ].speed = action.speed;
            animation.CrossFade(action.animationName, action.blendTime);
        }
        else
        {
            
            animation.CrossFadeQueued(action.animationName, action.blendTime);
            return false;
        }

        return true;
    }
}
