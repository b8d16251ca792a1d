/*
 * Links a scene object to its network id and to the game-logic component that drives it. Awake
 * caches the transform and, if a component type was already set, calls Init. Init reuses any logic
 * that GetLogic finds, or else adds the logic component matching the type. IsMyCharacter compares
 * the network id with the local player's uuid. The nested static classes give extra constant names
 * for component types and one AI variable name.
 */
using UnityEngine;

public class NetworkObject : MonoBehaviour {

   /// <summary>
   /// Set beforehand or by Init; Init leaves it unchanged when a logic component already exists.
   /// </summary>
   public int classID;

    AbstractLogic logic;
    Transform t;

    /// <summary>
    /// Stays NUID.INVALID until a network id is assigned; IsMyCharacter reads it as a long.
    /// </summary>
    public NUID networkID = NUID.INVALID;

    /// <summary>
    /// Returns the transform cached in Awake, so it is null if called before Awake runs.
    /// </summary>
    public Transform GetTransform()
    {
        return t;
    }
    public ComponentType classType = ComponentType.NONE;
    public int zoneID = 0;

	// Use this for initialization
	void Awake () {

        t = transform;

        // With NONE nothing is set up here, and Init has to be called later with a type and id.
        if (classType != ComponentType.NONE)
        {
            Init(classType, classID);
        }
	}

    public AbstractLogic GetLogic()
    {
        // The found logic is kept; while it is still null, each call searches the game object
        // again.
        if (logic == null)
        {
            logic = AbstractLogic.GetAbstractLogic(gameObject);
        }


        return logic;
    }

    public void Init(ComponentType classT, int ID)
    {

        logic = GetLogic();

        // An existing logic component wins: the method returns before classType and classID are
        // overwritten, so they can differ from the values passed in.
        if (logic != null)
        {
            return;
        }

        classType = classT;
        classID = ID;

        switch (classType)
        {
            // Unknown types are only logged and logic stays null, so a later GetLogic call
            // searches again.
            default:
                Logger.Instance.DE_LOG("NetworkObject.Init error:"+classType);
                break;
            case ComponentType.PLAYER:
                {

                    logic = gameObject.AddComponent<PlayerLogic>();

                    break;
                }

            case ComponentType.MONSTER:
                {

                    logic = gameObject.AddComponent<MonsterLogic>();
                    break;
                }

            case ComponentType.PROP:
                {
                    logic = gameObject.AddComponent<BlockLogic>();

                    break;
                }
            case ComponentType.NPC:
                {

                    logic = gameObject.AddComponent<NPCLogic>();

                    break;
                }
            case ComponentType.JAIL:
                {

                    logic = gameObject.AddComponent<JailLogic>();
                    break;
                }
            case ComponentType.BARRICADE:
                {

                    logic = gameObject.AddComponent<Barricade>();

                    break;
                }

            case ComponentType.PARTNER:
                {

                    logic = gameObject.AddComponent<PartnerLogic>();

                    break;
                }

            case ComponentType.DOCTOR:
                {

                    logic = gameObject.AddComponent<Doctor>();

                    break;
                }
        }
    }

    public bool IsMyCharacter()
    {
        // True only when the network id, cast to long, equals the local player's uuid.
        return Network.Instance.GetMyInfo().uuid == (long)networkID;
        
    }

    // classType (a ComponentType) under the names the logic and AI files give its kinds.
    public static class TeamType
    {
        public const ComponentType PC_Client = ComponentType.PLAYER;
    }

    public static class ClassType
    {
        public const ComponentType MONSTER = ComponentType.MONSTER;
        public const ComponentType Monster = ComponentType.MONSTER;
        public const ComponentType Player = ComponentType.PLAYER;
    }

    public static class CLASS_TYPE
    {
        public const ComponentType Player = ComponentType.PLAYER;
    }

    // The metal kind of object (a barricade) that fights its aggro targets first.
    public static class ObjectClassType
    {
        public const ComponentType METALIC = ComponentType.BARRICADE;
    }

    // Names of the AI controller's variables.
    public static class VariableName
    {
        public const string POS = "POS";
    }

    /// <summary>The logic of this object (GetLogic).</summary>
    public AbstractLogic CurLogic
    {
        // Uses the same lazy lookup as GetLogic, so reading it may search the game object.
        get { return GetLogic(); }
    }

}
