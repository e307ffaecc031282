// The host's part of the engine: builds each level, and the prefabs the scripts load, in code
// from the scripts' own components. Art is a blank placeholder. The tests use these builders too.
using System.Collections.Generic;
using UnityEngine;

public static class Levels
{
    /// <summary>
    /// One texture, created once for the class, is handed to every fade script in all three levels:
    /// the menu, the game state, the end sequence and both credit fades. It therefore outlives each
    /// level rebuild.
    /// </summary>
    public static Texture2D FadeTexture = new Texture2D { name = "fade" };

    /// <summary>Clears the scene and builds level 0 (title), 1 (game) or 2 (credits); "scene1" is level 1.</summary>
    public static void Load(object level)
    {
        // A string picks the level by name: "scene1" gives 1 and any other string gives 0.
        // Anything else is unboxed as an int, so a boxed value of another type throws here. Every
        // index other than 0 or 1 falls through to Credits, e.g. 2, 7 or -1.
        int index = level is string ? (level.ToString() == "scene1" ? 1 : 0) : (int)level;
        Engine.BeginLoad();
        // Prefabs are registered on every load, before the level's builders run. Mother() calls
        // Resources.Load("Mother Power Blast") while level 1 is being built and needs that entry
        // to be present already.
        RegisterPrefabs();
        if (index == 0) Title();
        else if (index == 1) Game();
        else Credits();
        Engine.EndLoad();
    }

    // ---- small pieces ----

    public static GameObject Make(string name, Vector3 position, GameObject parent = null, string tag = null)
    {
        // The position is always set as a world position, even when a parent is given. Callers
        // therefore add offsets to the parent's position themselves, as Mother() does for its hold
        // and hand points.
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.position = position;
        // A null tag leaves the new object's tag as it is. Tags given here are what tag lookups
        // find later, e.g. the MainCamera tag that Game()'s FindWithTag call relies on.
        if (tag != null) go.tag = tag;
        return go;
    }

    /// <summary>An empty marker whose rotation a script turns something toward.</summary>
    public static GameObject Facing(string name, Vector3 position, float x, float y, float z)
    {
        GameObject go = Make(name, position);
        // Euler angles are in degrees. The lever's markers get -60 and +60 around z, and the front
        // gate's open markers get -90 and +90 around y.
        go.transform.rotation = Quaternion.Euler(x, y, z);
        return go;
    }

    public static GameObject Shown(string name, Vector3 position, GameObject parent = null, string tag = null)
    {
        GameObject go = Make(name, position, parent, tag);
        // Only a MeshRenderer is added, with no mesh or material, so a shown object differs from a
        // plain Make() object by this one component.
        go.AddComponent<MeshRenderer>();
        return go;
    }

    public static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        // A true trigger makes a sensing zone (events, checkpoints, snake heads). A false one
        // makes a solid blocker such as the ground, the door leaves or the lift platform.
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>A trigger zone with a kinematic body, as zones that sense moving things have.</summary>
    public static GameObject Zone(string name, Vector3 position, Vector3 size, GameObject parent = null)
    {
        GameObject go = Make(name, position, parent);
        // Zone only creates the trigger box. Zones that also need a body, such as the mother's
        // collider, add a kinematic Rigidbody after calling it.
        Box(go, size, true);
        return go;
    }

    public static AudioSource Sound(GameObject go, float length = 1)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        // Each source gets a fresh clip named after its object, so a sound's object name is also
        // its clip name. Length defaults to 1, and the gates pass 3.
        source.clip = new AudioClip { name = go.name, length = length };
        return source;
    }

    /// <summary>An "Audio" child with s_SoundManager and a sound child per name.</summary>
    public static GameObject Audio(GameObject owner, params string[] sounds)
    {
        GameObject audio = Make("Audio", owner.transform.position, owner);
        // Every sound child exists under the Audio object before s_SoundManager is added, so the
        // manager is attached to an object that already holds all of them. Each child sits at the
        // owner's world position.
        foreach (string s in sounds) Sound(Make(s, owner.transform.position, audio));
        audio.AddComponent<s_SoundManager>();
        return audio;
    }

    static GameObject AudioPrefab(string path, params string[] sounds)
    {
        // The prefab root sits at the origin and is named with the full resource path, e.g.
        // "Audio/Crystal Audio" with children "Sparkle" and "Shine". Unlike Audio(), no
        // s_SoundManager is attached.
        GameObject root = Make(path, Vector3.zero);
        foreach (string s in sounds) Sound(Make(s, Vector3.zero, root));
        // The registry key is the same path as the root's name, so loading "Audio/Highlight Audio"
        // returns the prefab made from this root.
        Resources.Registry[path] = Engine.MakePrefab(root);
        return root;
    }

    public static void RegisterPrefabs()
    {
        GameObject blast = Shown("Mother Power Blast", Vector3.zero);
        blast.AddComponent<s_MotherPower>();
        Make("Blast Light", Vector3.zero, blast).AddComponent<Light>();
        // This key is the string Mother() passes to Resources.Load for m_blastPrefab, so the two
        // must stay identical.
        Resources.Registry["Mother Power Blast"] = Engine.MakePrefab(blast);

        GameObject endBlast = Shown("End Blast", Vector3.zero);
        endBlast.AddComponent<s_EndBlast>();
        Make("Blast Light", Vector3.zero, endBlast).AddComponent<Light>();
        Resources.Registry["End Blast"] = Engine.MakePrefab(endBlast);

        GameObject explosion = Make("Darkness Explosion", Vector3.zero);
        ParticleSystem particles = explosion.AddComponent<ParticleSystem>();
        // A non-looping system with a duration of 1 is the only particle setup in this file; every
        // other particle system keeps its defaults.
        particles.loop = false;
        particles.duration = 1;
        explosion.AddComponent<s_DarknessExplosion>();
        Resources.Registry["Darkness Explosion"] = Engine.MakePrefab(explosion);

        AudioPrefab("Audio/Darkness Snatcher Audio", "Thunder", "Whispers", "Disable");
        AudioPrefab("Audio/Crystal Audio", "Sparkle", "Shine");
        AudioPrefab("Audio/Highlight Audio", "Highlight");
    }

    // ---- level 0: the title screen ----

    public static void Title()
    {
        // Tagged MainCamera so tag lookups find this camera while the title is loaded; the level-1
        // camera built in CameraRig takes the same tag.
        GameObject camera = Make("Main Camera", new Vector3(0, 1, -10), null, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioListener>();
        s_MenuController menu = camera.AddComponent<s_MenuController>();
        menu.m_FadeTexture = FadeTexture;
        // The three menu sounds are children of the camera at the origin, each with a clip named
        // after its object.
        menu.m_MenuBack = Sound(Make("Menu Back", Vector3.zero, camera));
        menu.m_MenuDPad = Sound(Make("Menu DPad", Vector3.zero, camera));
        menu.m_MenuOk = Sound(Make("Menu Ok", Vector3.zero, camera));
        menu.m_MainMenuGroup = Make("Main Menu", Vector3.zero);
        menu.m_OptionsMenuGroup = Make("Options Menu", Vector3.zero);
        // Title must stay first. The trigger loop below skips the entry tagged "Title_Main" and
        // numbers the rest by position, so reordering changes which entry gets which trigger.
        menu.m_MainMenuTextObjects = new GameObject[]
        {
            Shown("Title", Vector3.zero, menu.m_MainMenuGroup, "Title_Main"),
            Shown("New Game", Vector3.zero, menu.m_MainMenuGroup, "New Game_Main"),
            Shown("Options", Vector3.zero, menu.m_MainMenuGroup, "Options_Main"),
            Shown("Quit", Vector3.zero, menu.m_MainMenuGroup, "Quit_Main"),
        };
        // The four camera-control entries are kept both in their own fields and, in the same
        // order, at positions 2 to 5 of the options list below.
        menu.m_CameraControlOption_Regular = Shown("Regular", Vector3.zero, menu.m_OptionsMenuGroup, "Regular_Options");
        menu.m_CameraControlOption_Inverse = Shown("Inverse", Vector3.zero, menu.m_OptionsMenuGroup, "Inverse_Options");
        menu.m_CameraControlOption_XInverse = Shown("X Inverse", Vector3.zero, menu.m_OptionsMenuGroup, "X Inverse_Options");
        menu.m_CameraControlOption_YInverse = Shown("Y Inverse", Vector3.zero, menu.m_OptionsMenuGroup, "Y Inverse_Options");
        menu.m_OptionsMenuTextObjects = new GameObject[]
        {
            Shown("Options Title", Vector3.zero, menu.m_OptionsMenuGroup, "Title_Options"),
            Shown("Control Option", Vector3.zero, menu.m_OptionsMenuGroup, "Control Option_Options"),
            menu.m_CameraControlOption_Regular, menu.m_CameraControlOption_Inverse,
            menu.m_CameraControlOption_XInverse, menu.m_CameraControlOption_YInverse,
            Shown("Load", Vector3.zero, menu.m_OptionsMenuGroup, "Load_Options"),
            Shown("Options Quit", Vector3.zero, menu.m_OptionsMenuGroup, "Quit_Options"),
        };
        // New Game, Options and Quit share 0.2 for y and are spread at 0.3, 0.5 and 0.7 on x; the
        // title alone is at 0.8.
        menu.m_TitleRatio_Main = new Vector2(0.5f, 0.8f);
        menu.m_NewGameRatio_Main = new Vector2(0.3f, 0.2f);
        menu.m_OptionsRatio_Main = new Vector2(0.5f, 0.2f);
        menu.m_QuitRatio_Main = new Vector2(0.7f, 0.2f);

        // The intro: a snake that runs once (its end unlocks the input), one that wanders,
        // and one that the first start press sends through the menu's triggers.
        GameObject intro = Snake("Intro Snake", new Vector3(-6, 0, 0), new Vector3(1, 0, 0), 3, true, false);
        // Four nodes, starts active and loops. From (0,0,8) stepping 1 on x, its nodes sit at x =
        // 1 to 4 on z = 8.
        GameObject wandering = Snake("Wandering Snake", new Vector3(0, 0, 8), new Vector3(1, 0, 0), 4, true, true);
        // Starts inactive and does not loop. With step 2 from (-4,0,2), its nodes land at x = -2,
        // 0, 2 and 4 on z = 2, the same line on which the menu triggers below sit at x = 2, 4 and
        // 6.
        GameObject transition = Snake("Transition Snake", new Vector3(-4, 0, 2), new Vector3(2, 0, 0), 4, false, false);

        GameObject handler = Make("Snake Handler", Vector3.zero);
        s_WanderingSnakeHandler snakes = handler.AddComponent<s_WanderingSnakeHandler>();
        snakes.m_WanderingSnakeObject = wandering;
        // These lookups depend on the child names Snake() creates. FindChild gives null for a
        // missing name, and reading .gameObject from that null would throw.
        snakes.m_WanderingSnakeHead = wandering.transform.FindChild("Snake Head").gameObject;
        snakes.m_WanderingSnakeTarget = wandering.transform.FindChild("Snake Head Target").gameObject;
        snakes.m_TransitionSnakeObject = transition;
        snakes.m_TransitionSnakeHead = transition.transform.FindChild("Snake Head").gameObject;
        snakes.m_TransitionSnakeTarget = transition.transform.FindChild("Snake Head Target").gameObject;

        List<GameObject> triggers = new List<GameObject>();
        // Entries are visited in array order, so triggers.Count is 0, 1 and 2 for New Game,
        // Options and Quit. Their zones are centered at x = 2 + 2 × count, i.e. 2, 4 and 6.
        foreach (GameObject text in menu.m_MainMenuTextObjects)
        {
            if (text.tag == "Title_Main") continue;
            // Each zone is 1 wide on x, so neighbouring zones whose centers are 2 apart leave a
            // 1-unit gap between them.
            GameObject zone = Zone(text.name + " Trigger", new Vector3(2 + 2 * triggers.Count, 0, 2), new Vector3(1, 2, 2));
            s_IntroTrigger trigger = zone.AddComponent<s_IntroTrigger>();
            trigger.m_TriggerTarget = text;
            trigger.m_TargetAlphaValue = 1;
            trigger.m_Speed = 1;
            // Only the third trigger, the one for Quit, gets the camera as its finish target; the
            // other two get null.
            trigger.m_FinishActivateTarget = triggers.Count == 2 ? camera : null;
            triggers.Add(zone);
        }

        GameObject input = Make("Intro Input", Vector3.zero);
        s_MenuIntroInputTrigger start = input.AddComponent<s_MenuIntroInputTrigger>();
        start.m_ActivateTarget = handler;
        // The check target is the intro snake's head, found by name as in the handler wiring
        // above.
        start.m_CheckTarget = intro.transform.FindChild("Snake Head").gameObject;
        start.m_StartObject = Make("Press Start", Vector3.zero);
        start.m_StartText = Shown("Press Start Text", Vector3.zero, start.m_StartObject);
        start.m_StartRatio = new Vector2(0.5f, 0.3f);
        start.m_CameraObject = camera;
        // Only the wandering and transition snakes are handed over; the intro snake is reached
        // through its head alone.
        start.m_SnakeObjects = new GameObject[] { wandering, transition };
        start.m_MenuTriggers = triggers.ToArray();
        start.m_FadeSpeed = 0.5f;
        // The start sound sits on the input object itself, so its clip is named "Intro Input".
        start.m_StartSound = Sound(input);
    }

    /// <summary>A darkness snake: head, target, and one chain of nodes from its start along the step.</summary>
    public static GameObject Snake(string name, Vector3 start, Vector3 step, int nodes, bool startActivated, bool loop)
    {
        GameObject root = Make(name, start);
        s_DarknessSnake snake = root.AddComponent<s_DarknessSnake>();
        // m_sequences is 1 because exactly one node chain, "Sequence 1", is built below.
        snake.m_sequences = 1;
        snake.m_startActivated = startActivated;
        snake.m_loop = loop;
        snake.m_speed = 6;
        GameObject head = Make("Snake Head", start, root);
        head.AddComponent<ParticleSystem>();
        // The head gets its half-unit trigger box and kinematic body here directly rather than
        // through Zone.
        Box(head, new Vector3(0.5f, 0.5f, 0.5f), true);
        head.AddComponent<Rigidbody>().isKinematic = true;
        // Five named sounds, all children of the head's own Audio object.
        Audio(head, "Appear", "Thunder", "Jet", "Whispers", "Explode");
        // The target starts at the snake's start point, the same spot as the head.
        Make("Snake Head Target", start, root);
        // Each node is parented to the one before, so the chain is nested rather than flat. For
        // Intro Snake (start (-6,0,0), step (1,0,0), 3 nodes), Sequence 1 sits at x = -5, a
        // Darkness Node under it at -4 and one under that at -3. With nodes below 2 the loop never
        // runs and only Sequence 1 exists, even for 0.
        GameObject node = Shown("Sequence 1", start + step, root);
        for (int i = 2; i <= nodes; i++) node = Shown("Darkness Node", start + step * i, node);
        return root;
    }

    // ---- level 1: the game ----

    public static void Game()
    {
        // The box is 1 tall and centered at y = -0.5, so its top face is at y = 0. Being 120 long
        // around z = 40 and 40 wide, it spans z = -20 to 100 and x = -20 to 20, which covers every
        // z used in this level (up to 84).
        GameObject ground = Make("Ground", new Vector3(0, -0.5f, 40));
        Box(ground, new Vector3(40, 1, 120), false);
        ground.layer = LayerMask.NameToLayer("Walkable");

        // Order matters here. Child() finds the hold points on the mother and stores the crane and
        // lift, Hands() finds hand objects on all three characters, and CameraRig() creates the
        // camera that the FindWithTag call further down needs.
        GameObject mother = Mother(Vector3.zero);
        GameObject crane = Crane(new Vector3(-6, 0, 25));
        GameObject lift = FinalLift(new Vector3(6, 0, 80));
        GameObject blue = Child("Child Blue", "Blue Child", mother, "Blue Hold", crane, lift);
        GameObject orange = Child("Child Orange", "Orange Child", mother, "Orange Hold", crane, lift);
        Hands(mother, blue, orange);
        CameraRig(mother);
        Shown("Darkness Effect", Vector3.zero).AddComponent<s_DarknessScreenPain>();
        GameObject state = Make("Game State", Vector3.zero);
        s_GameStateController controller = state.AddComponent<s_GameStateController>();
        controller.m_FadeTexture = FadeTexture;
        controller.m_DesiredFade = 1;
        controller.m_FadeSpeed = 1;

        // Puzzle 1: a lever opens the front gate.
        GameObject gate = FrontGate("Front Gate", new Vector3(0, 0, 20));
        // The lever event activates this handler, which in turn activates the gate.
        GameObject gateHandler = Handler("Gate Handler", gate);
        GameObject lever = Lever("Gate Lever", new Vector3(1.5f, 0, 15));
        // Passing the lever as the check target also sets the event's m_InteractableObject; see
        // Event().
        Event("Gate Lever Event", new Vector3(1.5f, 0, 15), s_Event.EventTypes.MotherInteraction, s_Event.InteractionTypes.Lever, lever, gateHandler);

        // Puzzle 4: a button starts the crane.
        Event("Crane Button", new Vector3(-1.5f, 0, 25), s_Event.EventTypes.MotherInteraction, s_Event.InteractionTypes.Button, null, crane);

        // Puzzle 5: standing on a plate sets the crate puzzle going.
        GameObject plate = Zone("Crate Plate", new Vector3(0, 0, 30), new Vector3(2, 2, 2));
        // The plate is a plain trigger zone with s_GenericTrigger; the crate puzzle below takes it
        // as its activator.
        plate.AddComponent<s_GenericTrigger>().m_stayOn = true;
        GameObject cratePuzzle = Make("Crate Puzzle", new Vector3(6, 0, 30));
        cratePuzzle.AddComponent<Animator>();
        Sound(cratePuzzle);
        cratePuzzle.AddComponent<s_CratePuzzle>().m_activator = plate;

        // The end door needs both children on their plates (AND gate); the end gate one button (OR gate).
        GameObject endDoor = FrontGate("End Front Door", new Vector3(0, 0, 52));
        GameObject doorHandler = Handler("End Door Handler", endDoor);
        // The AND gate is added to the same object as the plain s_EventHandler that targets the
        // door. Both plate events list this object as their target and are also the gate's check
        // targets.
        s_EventHandler_AndGate and = doorHandler.AddComponent<s_EventHandler_AndGate>();
        and.m_CheckTargets = new GameObject[]
        {
            Event("Blue Plate", new Vector3(-0.9f, 0, 48), s_Event.EventTypes.BlueChildInteraction, s_Event.InteractionTypes.Touch, null, doorHandler),
            Event("Orange Plate", new Vector3(0.9f, 0, 48), s_Event.EventTypes.OrangeChildInteraction, s_Event.InteractionTypes.Touch, null, doorHandler),
        };
        GameObject endGate = Gate("End Gate", new Vector3(0, 0, 60));
        GameObject gateOr = Handler("End Gate Handler", endGate);
        // The OR gate's only check target is its one button, whose event also targets this
        // handler.
        gateOr.AddComponent<s_EventHandler_OrGate>().m_CheckTargets = new GameObject[]
        {
            Event("End Gate Button", new Vector3(1.5f, 0, 57), s_Event.EventTypes.MotherInteraction, s_Event.InteractionTypes.Button, null, gateOr),
        };

        // With one plate, that plate is placed at the door's position plus (-3, 0, -3), i.e. (-3,
        // 0, 72).
        GameObject finalDoor = IntegralDoor("Final Door", new Vector3(0, 0, 75), 1);
        List<GameObject> collectables = new List<GameObject>
        {
            Collectable("Collectable 1", new Vector3(0, 1, 12)),
            Collectable("Collectable 2", new Vector3(0, 1, 35)),
        };

        // s_SaveGame is given the mother, both children, the puzzles, doors, gate and collectables
        // built above, so it must be filled in after all of them exist.
        GameObject save = Make("Save Game", Vector3.zero);
        s_SaveGame saveGame = save.AddComponent<s_SaveGame>();
        saveGame.m_player = mother;
        saveGame.m_blueChild = blue;
        saveGame.m_orangeChild = orange;
        saveGame.m_finalDoor = finalDoor;
        saveGame.m_collectables = collectables;
        saveGame.m_gate = gate;
        saveGame.m_puzzle4 = crane;
        saveGame.m_puzzle5 = cratePuzzle;
        saveGame.m_endPuzzleFrontDoor = endDoor;
        saveGame.m_endPuzzleGate = endGate;
        // Checkpoints become children of the save object; Checkpoint() passes it as the zone's
        // parent.
        Checkpoint("Checkpoint 1", new Vector3(0, 0, 10), save);
        Checkpoint("Checkpoint 2", new Vector3(0, 0, 40), save);
        // FindWithTag finds the camera from CameraRig, the only object this level tags MainCamera.
        // Before CameraRig ran it would find nothing, and GetComponent on null would throw.
        GameObject.FindWithTag("MainCamera").GetComponent<s_Camera>().m_saveSpotObject = save;

        // The end sequence's own object sits 10 further on, at z = 78, while its switch stays at z
        // = 68.
        EndSequence(new Vector3(0, 0, 68), mother);
    }

    public static GameObject Mother(Vector3 position)
    {
        // The host's status report finds her by the name "Player".
        GameObject mother = Make("Player", position, null, "Mother");
        CharacterController body = mother.AddComponent<CharacterController>();
        // The controller is centered 1 above the feet with a radius of 0.4.
        body.center = new Vector3(0, 1, 0);
        body.radius = 0.4f;
        // The animator controller's two states that the footsteps listen for.
        mother.AddComponent<Animator>().controller = a => a.GetInteger("State") == (int)s_Character.m_states.Walk ? "Base Layer.WalkingBlendTree" : "Base Layer.MotherIdle";
        // This source's clip is named "Player", after the object.
        Sound(mother);
        s_FootstepSounds steps = mother.AddComponent<s_FootstepSounds>();
        steps.m_footTimes = new List<float> { 0.25f, 0.75f };
        steps.m_randomSounds = new List<AudioClip> { new AudioClip { name = "step 1" }, new AudioClip { name = "step 2" } };
        Light light = mother.AddComponent<Light>();
        Audio(mother, "Power");
        // The collider child sits 1 above the mother's feet and measures 0.8 × 2 × 0.8, so it
        // spans y = 0 to 2. It is tagged and given a kinematic body after Zone returns.
        GameObject collider = Zone("Mother Collider", position + new Vector3(0, 1, 0), new Vector3(0.8f, 2, 0.8f), mother);
        collider.tag = "Mother Collider";
        collider.AddComponent<Rigidbody>().isKinematic = true;
        // Blue's hold is 0.9 to the left and Orange's 0.9 to the right. Child() looks these up by
        // the names Game() passes it.
        Make("Blue Hold", position + new Vector3(-0.9f, 0, 0), mother);
        Make("Orange Hold", position + new Vector3(0.9f, 0, 0), mother);
        // The hands sit 0.4 to each side, 1 up and 0.1 forward. These are the points that Child()
        // lines the children's hands up with.
        Make("Left Hand", position + new Vector3(-0.4f, 1, 0.1f), mother);
        Make("Right Hand", position + new Vector3(0.4f, 1, 0.1f), mother);
        // Camera Ref is created with no parent and found again by name just below.
        Make("Camera Ref", position).AddComponent<s_PlayerCameraRef>();
        s_Player player = mother.AddComponent<s_Player>();
        player.m_anim = mother.GetComponent<Animator>();
        player.m_Light = light;
        player.m_EnergyLevel = 1;
        // The mother starts in Wake with a lock timer of 2, while the children get 0.
        player.m_currentState = s_Character.m_states.Wake;
        player.m_LockTimer = 2;
        player.m_CameraRef = GameObject.Find("Camera Ref");
        // This load finds a prefab only because Load() runs RegisterPrefabs before Game().
        player.m_blastPrefab = (GameObject)Resources.Load("Mother Power Blast");
        return mother;
    }

    public static GameObject Child(string name, string tag, GameObject mother, string hold, GameObject crane, GameObject lift)
    {
        Transform holdPoint = mother.transform.FindChild(hold);
        // The child starts at the world position of its hold point on the mother.
        GameObject child = Make(name, holdPoint.position, null, tag);
        CapsuleCollider capsule = child.AddComponent<CapsuleCollider>();
        // The capsule is centered 0.6 up with a height of 1.2, so it spans y = 0 to 1.2.
        capsule.center = new Vector3(0, 0.6f, 0);
        capsule.height = 1.2f;
        capsule.radius = 0.3f;
        child.AddComponent<Rigidbody>().isKinematic = true;
        Animator animator = child.AddComponent<Animator>();
        NavMeshAgent agent = child.AddComponent<NavMeshAgent>();
        agent.speed = 6;
        // Any tag other than "Blue Child" is treated as the orange child.
        bool blue = tag == "Blue Child";
        // The hand offset makes each child's hand land on the mother's. Blue's hold is at mother +
        // (-0.9, 0, 0), and adding (0.5, 1, 0.1) gives mother + (-0.4, 1, 0.1), her Left Hand. For
        // Orange, 0.9 - 0.5 gives 0.4, her Right Hand.
        Make(blue ? "Right Hand" : "Left Hand", holdPoint.position + new Vector3(blue ? 0.5f : -0.5f, 1, 0.1f), child);
        s_Child script = child.AddComponent<s_Child>();
        script.m_anim = animator;
        script.m_Light = child.AddComponent<Light>();
        script.m_isChild = true;
        script.m_EnergyLevel = 1;
        script.m_LockTimer = 0;
        s_ChildNav nav = child.AddComponent<s_ChildNav>();
        nav.m_HandToHold = holdPoint;
        nav.m_Puzzle4 = crane;
        nav.m_Puzzle7_Lift = lift;
        return child;
    }

    /// <summary>Each hand holder reaches for the hand of the other: the boy's right for her left, the girl's left for her right.</summary>
    public static void Hands(GameObject mother, GameObject blue, GameObject orange)
    {
        // This must run after Child(), because the targets are hand objects that Child() created.
        s_HandHolding hers = mother.AddComponent<s_HandHolding>();
        hers.m_anim = mother.GetComponent<Animator>();
        hers.m_LeftHandSelf = mother.transform.FindChild("Left Hand").gameObject;
        hers.m_RightHandSelf = mother.transform.FindChild("Right Hand").gameObject;
        hers.m_LeftHandTarget = blue.transform.FindChild("Right Hand").gameObject;
        hers.m_RightHandTarget = orange.transform.FindChild("Left Hand").gameObject;
        s_HandHolding his = blue.AddComponent<s_HandHolding>();
        his.m_anim = blue.GetComponent<Animator>();
        his.m_IsChild = true;
        // The boy's own hand is the same object as her left-hand target, and his target is her
        // left hand, so the two holders point at each other's objects.
        his.m_RightHandSelf = hers.m_LeftHandTarget;
        his.m_RightHandTarget = hers.m_LeftHandSelf;
        s_HandHolding girls = orange.AddComponent<s_HandHolding>();
        girls.m_anim = orange.GetComponent<Animator>();
        girls.m_IsChild = true;
        girls.m_LeftHandSelf = hers.m_RightHandTarget;
        girls.m_LeftHandTarget = hers.m_RightHandSelf;
    }

    public static GameObject CameraRig(GameObject target)
    {
        // The rig pivots 3.2 above the target. The pitch sits on the inner object, and the camera
        // sits 6 back along that object's local z.
        GameObject orbitX = Shown("Camera Orbit X", target.transform.position + new Vector3(0, 3.2f, 0));
        GameObject orbitY = Shown("Camera Orbit Y", orbitX.transform.position, orbitX);
        orbitY.transform.localRotation = Quaternion.Euler(20, 0, 0);
        GameObject camera = Make("Main Camera", Vector3.zero, orbitY, "MainCamera");
        // With the 20° pitch, local (0, 0, -6) is about (0, 2.05, -5.64) from the pivot. For a
        // mother at the origin, the camera therefore starts near (0, 5.25, -5.64), looking down at
        // her.
        camera.transform.localPosition = new Vector3(0, 0, -6);
        camera.transform.localRotation = Quaternion.identity;
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioListener>();
        s_Camera script = camera.AddComponent<s_Camera>();
        script.m_target = target;
        // The spinner texture is made here for this camera alone, unlike the shared FadeTexture.
        script.m_loadSpinTexture = new Texture2D { name = "save spinner" };
        return camera;
    }

    public static GameObject Handler(string name, GameObject target)
    {
        GameObject go = Make(name, Vector3.zero);
        // A handler is only an s_EventHandler at the origin pointing at one target; the AND and OR
        // gates are added to these objects afterwards.
        go.AddComponent<s_EventHandler>().m_ActivateTarget = target;
        return go;
    }

    /// <summary>An s_Event zone; a check target makes it poll an interactable object.</summary>
    public static GameObject Event(string name, Vector3 position, s_Event.EventTypes type, s_Event.InteractionTypes interaction, GameObject checkTarget, params GameObject[] targets)
    {
        // The zone is raised 1, so for a position on the ground its 2-unit height spans y = 0 to
        // 2; it is 3 wide on both x and z.
        GameObject go = Zone(name, position + new Vector3(0, 1, 0), new Vector3(3, 2, 3));
        s_Event e = go.AddComponent<s_Event>();
        e.m_EventType = type;
        e.m_InteractionType = interaction;
        e.m_CheckTarget = checkTarget;
        // This is true exactly when a check target is given. The lever and the integral-door
        // plates pass one; the buttons and the end-door plates pass null.
        e.m_InteractableObject = checkTarget != null;
        // With no targets, params supplies an empty array rather than null, as happens for each
        // integral-door plate's event.
        e.m_ActivateTargets = targets;
        // Every event uses F, the key that the host's "f" token holds.
        e.m_InteractionInputKey = KeyCode.F;
        return go;
    }

    public static GameObject Lever(string name, Vector3 position)
    {
        GameObject go = Shown(name, position);
        Sound(go);
        s_Lever lever = go.AddComponent<s_Lever>();
        // The markers are standalone objects at the lever's position, carrying only a rotation of
        // -60 (on) or +60 (off) around z.
        lever.m_ActivatedRotation = Facing(name + " On", position, 0, 0, -60);
        lever.m_DeactivatedRotation = Facing(name + " Off", position, 0, 0, 60);
        lever.m_Speed = 1;
        return go;
    }

    public static GameObject FrontGate(string name, Vector3 position)
    {
        GameObject go = Make(name, position);
        // The gate's clip length is 3, against the default of 1.
        Sound(go, 3);
        s_FrontGateScript gate = go.AddComponent<s_FrontGateScript>();
        // Each leaf is 1.5 off center and 3 wide, so together they cover x = -3 to 3 around the
        // gate; both are solid boxes.
        gate.m_LeftDoor = Shown(name + " Left", position + new Vector3(-1.5f, 0, 0), go);
        Box(gate.m_LeftDoor, new Vector3(3, 4, 0.3f), false);
        gate.m_RightDoor = Shown(name + " Right", position + new Vector3(1.5f, 0, 0), go);
        Box(gate.m_RightDoor, new Vector3(3, 4, 0.3f), false);
        // The open markers sit at the gate's center and face -90 and +90 around y.
        gate.m_LeftDoorDestination = Facing(name + " Left Open", position, 0, -90, 0);
        gate.m_RightDoorDestination = Facing(name + " Right Open", position, 0, 90, 0);
        gate.m_Speed = 0.5f;
        return go;
    }

    public static GameObject Gate(string name, Vector3 position)
    {
        GameObject go = Make(name, position);
        s_Gate gate = go.AddComponent<s_Gate>();
        gate.m_Gate = Shown(name + " Bars", position, go);
        // The raised marker is 4 above the bars and is not parented to the gate.
        gate.m_Destination = Make(name + " Raised", position + new Vector3(0, 4, 0));
        gate.m_Speed = 0.5f;
        // This gate keeps its source in m_Sound, whereas FrontGate only attaches one.
        gate.m_Sound = Sound(go, 3);
        return go;
    }

    public static GameObject Crane(Vector3 position)
    {
        GameObject go = Shown("Crane", position);
        go.AddComponent<Animator>();
        Sound(go);
        go.AddComponent<s_Crane>();
        return go;
    }

    public static GameObject FinalLift(Vector3 position)
    {
        GameObject go = Make("Final Lift", position);
        s_FinalLift lift = go.AddComponent<s_FinalLift>();
        // The top marker is 6 above, and only the platform, the first component, gets a collider.
        lift.m_Destination = Make("Final Lift Top", position + new Vector3(0, 6, 0));
        lift.m_LiftComponents = new GameObject[] { Shown("Lift Platform", position, go), Shown("Lift Cage", position, go) };
        Box(lift.m_LiftComponents[0], new Vector3(3, 0.2f, 3), false);
        // At 0.05, this is a tenth of the gates' speed of 0.5.
        lift.m_Speed = 0.05f;
        lift.m_Sound = Make("Lift Sound", position, go);
        Sound(lift.m_Sound);
        lift.m_Animation = Make("Lift Gears", position, go);
        lift.m_Animation.AddComponent<Animator>();
        return go;
    }

    /// <summary>A door raised step by step by pressure plates that the children stand on.</summary>
    public static GameObject IntegralDoor(string name, Vector3 position, int plates)
    {
        GameObject go = Make(name, position);
        s_Door_Integral door = go.AddComponent<s_Door_Integral>();
        door.m_DoorObject = Shown(name + " Slab", position, go);
        door.m_OriginalPosition = Make(name + " Closed", position);
        // The destination starts at the closed position. The final marker is 4 above, against a
        // movement of 0.3 per step.
        door.m_Destination = Make(name + " Target", position);
        door.m_FinalDestination = Make(name + " Open", position + new Vector3(0, 4, 0));
        door.m_MovementPerIntegral = new Vector3(0, 0.3f, 0);
        door.m_Speed = 1;
        door.m_MovingSound = Sound(Make(name + " Moving", position, go));
        door.m_StartMovingSound = Sound(Make(name + " Start", position, go));
        door.m_PressurePlates = new GameObject[plates];
        for (int i = 0; i < plates; i++)
        {
            // Plate i sits at an x offset of -3 + 2i and 3 in front of the door; for three plates
            // that gives -3, -1 and 1.
            GameObject plate = Shown(name + " Plate " + (i + 1), position + new Vector3(-3 + 2 * i, 0, -3));
            s_PressurePlate pressure = plate.AddComponent<s_PressurePlate>();
            // Each plate's mesh list holds only the plate itself, and the three materials are new
            // placeholders with names.
            pressure.m_PressurePlateMesh = new GameObject[] { plate };
            pressure.m_DefaultMaterial = new Material { name = "plate" };
            pressure.m_ActivatedMaterial = new Material { name = "plate lit" };
            pressure.m_LockedMaterial = new Material { name = "plate locked" };
            door.m_PressurePlates[i] = plate;
            // The plate's event is a blue-child touch event that polls the plate and has no
            // activate targets.
            Event(plate.name + " Event", plate.transform.position, s_Event.EventTypes.BlueChildInteraction, s_Event.InteractionTypes.Touch, plate);
        }
        return go;
    }

    public static GameObject Collectable(string name, Vector3 position)
    {
        GameObject go = Shown(name, position);
        Box(go, new Vector3(1, 1, 1), true);
        Audio(go, "Collect");
        // Every shelf is made at (0, -20, 0) with no parent, so all collectables share one world
        // spot.
        go.AddComponent<s_Collectable>().m_destination = Make(name + " Shelf", new Vector3(0, -20, 0));
        return go;
    }

    public static GameObject Checkpoint(string name, Vector3 position, GameObject save)
    {
        // The zone is raised 1 like the events, 8 wide and 3 tall across the path, and is a child
        // of the save object.
        GameObject go = Zone(name, position + new Vector3(0, 1, 0), new Vector3(8, 3, 2), save);
        go.AddComponent<s_GenericTrigger>().m_stayOn = true;
        return go;
    }

    public static GameObject EndSequence(Vector3 position, GameObject mother)
    {
        // The end object sits 10 past the given position, while its switch is at the position
        // itself.
        GameObject go = Make("End Sequence", position + new Vector3(0, 0, 10));
        s_EndSequence end = go.AddComponent<s_EndSequence>();
        end.m_FadeTexture = FadeTexture;
        end.m_DelayTimer = 1;
        // The lights array and its timings both hold 3 entries, matching the loop below.
        end.m_Lights = new GameObject[3];
        end.m_LightsTimeToNext = new float[] { 1, 1, 1 };
        for (int i = 0; i < 3; i++)
        {
            // The lights go at x = -4, 0 and 4, 2 up and 14 past the position. Each is given the
            // mother and a dim distance of 10.
            GameObject light = Make("End Light " + (i + 1), position + new Vector3(-4 + 4 * i, 2, 14));
            light.AddComponent<Light>();
            s_EndLight dim = light.AddComponent<s_EndLight>();
            dim.m_Mother = mother;
            dim.m_DimDistance = 10;
            end.m_Lights[i] = light;
        }
        // Tagged "Darkness", like the snatcher's zone.
        Shown("Lingering Darkness", position + new Vector3(0, 0, 16), null, "Darkness");
        GameObject handler = Handler("End Handler", go);
        // The switch event activates the handler, which activates the end object; the timer takes
        // the same handler as its activator.
        Event("End Switch", position, s_Event.EventTypes.MotherInteraction, s_Event.InteractionTypes.Button, null, handler);
        s_EndCinematicCameraTimer timer = Make("End Timer", position).AddComponent<s_EndCinematicCameraTimer>();
        timer.m_Activator = handler;
        timer.m_DelayTime = 10;
        return go;
    }

    /// <summary>A darkness snatcher: its zone, "Wall", particles and the lasso prefab it sends at the characters.</summary>
    public static GameObject Snatcher(string name, Vector3 position, GameObject activator)
    {
        // The zone is an 8 × 3 × 8 trigger tagged "Darkness", with a solid 8 × 3 × 0.5 "Wall"
        // child at the same center.
        GameObject go = Make(name, position, null, "Darkness");
        Box(go, new Vector3(8, 3, 8), true);
        go.AddComponent<ParticleSystem>();
        Box(Make("Wall", position, go), new Vector3(8, 3, 0.5f), false);
        // The lasso and its orbiter are built without a parent and then passed to MakePrefab,
        // whose result the snatcher stores.
        GameObject lasso = Make("Lasso", position);
        lasso.AddComponent<ParticleSystem>();
        Box(lasso, new Vector3(0.3f, 0.3f, 0.3f), true);
        lasso.AddComponent<s_DarknessLasso>();
        GameObject orbiter = Make("Orbiter", position, lasso);
        Make("Orbit particles", position, orbiter).AddComponent<ParticleSystem>();
        s_DarknessSnatcher snatcher = go.AddComponent<s_DarknessSnatcher>();
        snatcher.m_activator = activator;
        snatcher.m_lassoPrefab = Engine.MakePrefab(lasso);
        return go;
    }

    // ---- level 2: the credits ----

    public static void Credits()
    {
        // The credits camera carries the scrolling text and both fades, and is tagged MainCamera
        // like the other levels' cameras.
        GameObject camera = Make("Credits Camera", Vector3.zero, null, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioListener>();
        s_CreditText text = camera.AddComponent<s_CreditText>();
        text.m_Speed = 1;
        // The two text objects start at y = -2 and -4, 5 in front of the camera.
        text.m_TextObjects = new GameObject[]
        {
            Shown("Credits Heading", new Vector3(0, -2, 5)),
            Shown("Credits Names", new Vector3(0, -4, 5)),
        };
        s_EndCreditFadeIn fadeIn = camera.AddComponent<s_EndCreditFadeIn>();
        // The fade-in goes from 1 to 0. The fade-out waits 8, then goes to 1 at a speed of 0.5,
        // and is given this camera as its listener.
        fadeIn.m_CurrentFade = 1;
        fadeIn.m_DesiredFade = 0;
        fadeIn.m_FadeTexture = FadeTexture;
        s_CreditsFadeOut fadeOut = camera.AddComponent<s_CreditsFadeOut>();
        fadeOut.m_Delay = 8;
        fadeOut.m_DesiredFade = 1;
        fadeOut.m_FadeSpeed = 0.5f;
        fadeOut.m_FadeTexture = FadeTexture;
        fadeOut.m_ListenerCamera = camera;
    }
}
