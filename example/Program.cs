/*
 * Builds every object under one inactive root, so no component wakes before its fields are wired,
 * then activates the root and drives it in steps of 0.1 seconds. Each phase writes out what the
 * game scripts left behind: the stats, the player's position and record texts, the eat button's
 * visibility, the progress bar on each frame, and at the end whether the food is gone.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// Does the engine's part for one small scene: builds it from the game's classes, runs frames, lets
// the player walk, puts food in reach, presses the eat button and prints what the scripts computed.
// Arguments: [food size] [starting health].
static class Program
{
    /// <summary>
    /// Root for every object Add makes without a parent; it is set before the first Add call.
    /// </summary>
    static GameObject scene;

    static GameObject Add(string name, GameObject parent = null)
    {
        var gameObject = new GameObject(name);
        // Passing false keeps the new object's local transform as it is, so a position set later
        // is measured from its parent.
        gameObject.transform.SetParent((parent ?? scene).transform, false);
        return gameObject;
    }

    static Text AddText(string name) { return Add(name).AddComponent<Text>(); }

    static void Main(string[] args)
    {
        // Invariant culture makes "2.5" parse the same on every locale; a bad argument throws
        // before anything is built. The defaults are food size 2 and health 40.
        float foodSize = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 2;
        float startHealth = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 40;

        scene = new GameObject("Scene");
        // Components added under an inactive root wait to wake, so Animal.Awake gathers the full
        // set of abilities once the root is activated.
        scene.SetActive(false);

        var ui = Add("UI").AddComponent<UIController>();
        ui.progressIcon = Add("ProgressIcon").AddComponent<Image>();
        ui.progressBar = Add("ProgressBar").AddComponent<Image>();
        ui.metersText = AddText("Meters");
        ui.killsText = AddText("Kills");
        ui.alliesText = AddText("Allies");
        Add("Records").AddComponent<RecordsCounter>();

        var player = Add("Player");
        player.AddComponent<Player>();
        player.AddComponent<CharacterController>();
        player.AddComponent<Rigidbody>();
        var health = player.AddComponent<Health>();
        var satiety = player.AddComponent<Satiety>();
        var venom = player.AddComponent<Venom>();
        player.AddComponent<Endurance>();
        player.AddComponent<MoveAbility>();
        var sprint = player.AddComponent<SprintAbility>();
        sprint.button = Add("SprintButton").AddComponent<Button>();
        sprint.perLevelSpeedMultipliers = new float[] { 1.5f };
        var eat = player.AddComponent<EatAbility>();
        eat.button = Add("EatButton").AddComponent<Button>();
        eat.buttonSprite = new Sprite { name = "eat icon" };
        eat.trigger = Add("Mouth", player).AddComponent<PlayerTriggerCollider>();

        var food = Add("Food");
        food.transform.position = new Vector3(0, 0, 2);
        food.AddComponent<Food>().size = foodSize;
        var foodCollider = food.AddComponent<Collider>();
        foodCollider.isTrigger = true;

        scene.SetActive(true);
        // The first step lets the components wake and start; stats written before it could be
        // replaced, as StatAbility.AbilityStart sets its value to maxValue.
        EngineLoop.Step(0.1f);
        health.Value = startHealth;
        satiety.Value = 30;
        venom.Value = 0;
        Console.WriteLine("before: health {0}, satiety {1}, venom {2}", health.Value, satiety.Value, venom.Value);

        Player.Instance.Joystick = Vector3.forward;
        // Ten steps of 0.1 make one second of walking toward the food placed 2 units ahead.
        for (int i = 0; i < 10; i++)
            EngineLoop.Step(0.1f);
        Player.Instance.Joystick = Vector3.zero;
        Console.WriteLine("walked to {0}; records: {1} m, {2} kills, {3} allies",
            player.transform.position, ui.metersText.text, ui.killsText.text, ui.alliesText.text);

        // Calls the mouth's OnTriggerEnter directly, which records the food and hands it to the
        // trigger's item checkers.
        eat.trigger.gameObject.SendMessage("OnTriggerEnter", foodCollider);
        // The step lets ActiveAbility.Update show the button, which needs the ability active and
        // at least one activator.
        EngineLoop.Step(0.1f);
        Console.WriteLine("food in reach: eat button shown {0}", eat.button.gameObject.activeSelf);

        // Runs the button's listeners, among them the Act that ActiveAbility.AbilityStart
        // registered.
        eat.button.onClick.Invoke();
        // A destroyed object tests false, so the loop ends when the food is gone or after 100
        // frames.
        for (int frame = 1; food && frame <= 100; frame++)
        {
            EngineLoop.Step(0.1f);
            // Checked again because the food can be destroyed during this step.
            if (food)
                Console.WriteLine("frame {0}: progress {1:0.00} shown with {2}",
                    frame, ui.progressBar.fillAmount, ui.progressIcon.sprite.name);
        }
        // One more step so that the food's removal and the button's state have settled before they
        // are written out.
        EngineLoop.Step(0.1f);
        Console.WriteLine("food eaten up: {0}; eat button shown {1}", !food, eat.button.gameObject.activeSelf);
        Console.WriteLine("after: health {0}, satiety {1}, venom {2}", health.Value, satiety.Value, venom.Value);
    }
}
