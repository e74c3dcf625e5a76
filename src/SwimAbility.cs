/*
 * Water movement. A player trigger reports the objects it touches through CheckItem and
 * UncheckItem, and touching a Water-layer object lifts the ability's own deactivator. While active
 * it deactivates the listed abilities, turns off gravity and steers with smoothed forward speed,
 * direct vertical speed and tilting pitch and roll. When the last water object is left, it hands
 * control back to the land move through ChangeMoveTypeAbility, or turns gravity back on.
 * CheckButtons keeps the player's dive button and swim controls in step.
 */
using System.Collections.Generic;
using UnityEngine;

public class SwimAbility : BaseMoveAbility, IItemChecker
{
    [Header("Swim")]
    public PlayerTriggerCollider trigger;

    public GameObject diveButton;
    public GameObject controls;

    public List<Ability> abilitiesToDeactivate;

    BaseMoveAbility move;

    int waterLayer;

    [SerializeField]
    List<GameObject> waterObjects;

    FlyAbility fly;

    ChangeMoveTypeAbility changeMoveTypeAbility;

    public override void AbilityAwake()
    {
        base.AbilityAwake();
        waterObjects = new List<GameObject>();
        waterLayer = LayerMask.NameToLayer("Water");
        sprint = GetAbility<SprintAbility>();
    }

    public override void AbilityStart()
    {
        base.AbilityStart();
        // Registering lets the trigger call CheckItem and UncheckItem.
        trigger.itemCheckers.Add(this);

        changeMoveTypeAbility = GetAbility<ChangeMoveTypeAbility>();
        fly = GetAbility<FlyAbility>();
        if(changeMoveTypeAbility != null)
        {
            // The land move is found in order MoveAbility, WallMoveAbility, FlyAbility. It is only
            // needed when ChangeMoveTypeAbility exists to switch back to it.
            move = GetAbility<MoveAbility>();

            if(move == null)
            {
                move = GetAbility<WallMoveAbility>();

                if(move == null)
                {
                    move = GetAbility<FlyAbility>();
                }
            }
        }

        var path = GetAbility<PathFindAbility>();
        if (path != null)
            path.SetTagAvailability("water", true);
    }

    protected override void OnActivate()
    {
        base.OnActivate();
        foreach (var ability in abilitiesToDeactivate)
            if (ability != null && ability.initialized)
                ability.AddDeactivator(this);

        // Gravity returns in UncheckItem, through ChangeMoveType when the animal has one.
        animal.useGravity = false;
        foreach(var animator in animal.animators)
            animator.SetInteger("moveType", -1);
        CheckButtons();
    }
    float currentSwimSpeed;
    SprintAbility sprint;
    protected override void Move()
    {
        // Forward speed eases toward its target. At 60 fps each frame closes about 4/60, or 6.7
        // percent, of the gap.
        currentSwimSpeed = Mathf.Lerp(currentSwimSpeed, moveSpeed * moveDirection.z, Time.deltaTime *4);

        Vector3 forwardMove = animal.animalTransform.forward.normalized * currentSwimSpeed;
        // Vertical speed is applied at once, without smoothing.
        Vector3 upDownMove = Vector3.up * moveDirection.y * moveSpeed;

        var totalMove = (forwardMove + upDownMove) * speedMultiplier;

        // Yaw is applied directly before pitch and roll are eased.
        animal.animalTransform.eulerAngles += Vector3.up * moveDirection.x * rotateSpeed * refreshTime;
        var old = animal.animalTransform.eulerAngles;

        // Angles above 180 wrap to negative, so a tilt of 350 becomes -10 and eases 10 degrees
        // back toward 0 instead of 350.
        if(old.x > 180)
        {

            old.x -= 360;
        }
        if (old.z > 180)
        {
            old.z -= 360;
        }
        // Target pitch and roll are offsets of -moveDirection.y and -moveDirection.x times
        // rotateSpeed.
        var newRot = Vector3.Lerp(old, VectorExtensions.Y(animal.animalTransform.eulerAngles) - Vector3.right * moveDirection.y * rotateSpeed - Vector3.forward * moveDirection.x * rotateSpeed, refreshTime * 4);

        animal.animalTransform.eulerAngles = newRot;

        // CharacterController.Move takes a displacement, hence the refreshTime factor. Rigidbody
        // velocity is per second.
        if (animal.cc != null)
            animal.cc.Move(totalMove * refreshTime);
        else
            animal.rb.velocity = totalMove;
    }

    protected override void OnDeactivate()
    {
        base.OnDeactivate();
        // Resetting makes the next swim start from rest.
        currentSwimSpeed = 0;
        foreach (var ability in abilitiesToDeactivate)
            if (ability != null && ability.initialized)
                ability.RemoveDeactivator(this);

        CheckButtons();

    }

    void CheckButtons()
    {
        if (playerAbility)
        {
            if (active)
            {
                if(diveButton)
                    diveButton.SetActive(false);
                if(controls)
                    controls.SetActive(true);
            }
            else
            {
                if (controls)
                    controls.SetActive(false);
                // The dive button shows only while not swimming and still touching water.
                if(diveButton)
                    diveButton.SetActive(waterObjects.Count > 0);
            }
        }
    }

    public void CheckItem(GameObject item)
    {
        if (item.layer == waterLayer)
        {
            // This only lifts this ability's own deactivator. Other deactivators can still keep it
            // off.
            RemoveDeactivator(this);
            waterObjects.Add(item);
            CheckButtons();
        }
    }
    
    public void UncheckItem(GameObject item)
    {
        if (item.layer == waterLayer)
        {
            waterObjects.Remove(item);

            if (waterObjects.Count == 0)
            {
                AddDeactivator(this);
                // Land movement is restored only when the deactivator list holds a single entry
                // after this add.
                if (deactivators.Count == 1)
                {
                    if (changeMoveTypeAbility != null)
                    {
                        changeMoveTypeAbility.ChangeMoveType(move);
                    }
                    else
                    {
                        animal.useGravity = true;
                    }

                }
            }

            CheckButtons();
        }
    }

    protected override void CastPlayerJoystick()
    {
        var movement = Player.Instance.Joystick;
        // While sprinting, forward input is forced to full.
        moveDirection = new Vector3(movement.x, movement.y, !sprint.active ? movement.z : 1);
    }

    protected override void CastBotMovement()
    {
        // When pathfinding is inactive, the previous moveDirection is kept.
        if (pathFindAbility.active)
        {
            moveDirection = pathFindAbility.moveDirection;
        }

        var bot = animal as Bot;

        if(bot.mustLookOnTarget && pathFindAbility.TargetReached)
        {
            Quaternion rot = Quaternion.LookRotation(pathFindAbility.target.position - transform.position, Vector3.up);
            // Turns a fraction refreshTime times rotateSpeed over 90 toward the target. Example:
            // rotateSpeed 90 and refreshTime 0.1 turn 10 percent of the way.
            animal.animalTransform.rotation = Quaternion.Lerp(animal.animalTransform.rotation, rot, refreshTime * rotateSpeed / 90);
        }
    }
}
