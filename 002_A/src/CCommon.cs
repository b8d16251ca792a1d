/*
 * Holds shared game constants and small value types. CONSTANTS names resource groups and picks
 * each resource's Unity asset type from its group. NUID wraps an int id with value equality and
 * implicit int conversions. The Protected classes keep a number only in an encoded form, and
 * CallbackHandler forwards a value to a named method on a GameObject. The remaining classes are
 * plain data holders with no shared state.
 */
using UnityEngine;
using System;

public partial class CONSTANTS
{
    /// <summary>
    /// Groups carry explicit numbers in blocks: UI_COMMON_2 is 3, UI_LINE_CHAT jumps to 10, and
    /// BGM_COMMON jumps to 65. A new entry must fit inside its block's gap. IsBGM and the
    /// ResourceData constructor treat 65 through 73 (BGM_COMMON to BGM_DU) as music, so a new BGM
    /// entry belongs between those two.
    /// </summary>
    public enum ResourceGroup
    {
        SCRIPT,
        UI_COMMON,
        UI_FONT,
        UI_COMMON_2,

        UI_LINE_CHAT = 10,
        UI_CHAT,
        UI_CLASS_ICON,
        UI_PARTNER_ICON,
        UI_LAB,
        UI_PARTNER,
        UI_INVEN,
        UI_FRIEND,
        UI_MAIL,
        UI_ACHIEVE,
        UI_SETTING,
        UI_COUPON,
        UI_CREATE_CHAR,
        UI_EARTH,
        UI_PRODUCE,
        UI_ENCHANT,
        UI_GACHA,
        UI_SMELT,
        UI_PROMOTE,
        UI_UPGRADE,
        UI_SHOP,
        UI_INGAME,

        EFFECT_WEAPON = 40,
        EFFECT_LEVEL,
        EFFECT_LAB_UI,

        OBJ_INGAME = 50,
        OBJ_ALL,

        UI_IMAGE = 52,

        SOUND_COMMON = 60,
        SOUND_LAB,
        SOUND_INGAME,
        SOUND_RESULT,
        SOUND_ETC,

        BGM_COMMON = 65,
        BGM_0,
        BGM_1,
        BGM_2,
        BGM_3,
        BGM_4,
        BGM_5,
        BGM_6,
        BGM_DU,

        TRASH = 100
    }

    public class ResourceData
    {
        public string name;
        public ResourceGroup group;
        public Type type;
        public bool isBoldFont;

        public ResourceData(string _name, ResourceGroup _group, Type _type = null, bool _isBoldFont = false)
        {
            name = _name;
            group = _group;
            isBoldFont = _isBoldFont;

            // An unspecified type means a prefab. The group checks below then override even a type
            // the caller passed.
            type = _type ?? typeof(GameObject);

            // Example: BGM_3 is 69, inside 65..73, so the asset is typed AudioClip. SOUND_INGAME
            // is 62, so it keeps the given or default type.
            if ((int)ResourceGroup.BGM_COMMON <= (int)_group && (int)_group <= (int)ResourceGroup.BGM_DU)
                type = typeof(AudioClip);
            else if ((int)_group == (int)ResourceGroup.SCRIPT)
                type = typeof(TextAsset);
        }

        /// <summary>
        /// A weapon model of an item part, kept with every scene.
        /// </summary>
        public ResourceData(string _name, ItemPart _part, int _count, int _reserved, int _weaponType, int _weaponID, int _weaponGroup)
            : this(_name, ResourceGroup.OBJ_ALL)
        {
        }

        /// <summary>
        /// Uses the same range test as the constructor, so the two must stay in step if the BGM
        /// block changes.
        /// </summary>
        public static bool IsBGM( ResourceGroup _group )
        {
            return ((int)ResourceGroup.BGM_COMMON <= (int)_group && (int)_group <= (int)ResourceGroup.BGM_DU);
        }
    }

    public enum FieldType
    {
        /// <summary>
        /// Numbering starts at 1, so 0 matches no field.
        /// </summary>
        CITY = 1,
        FOREST,
        FROZEN,
        DESERT,
        MAGMA,
        DARK
    }

    // Table values read by GameDB.
    public const char CHAR_CR = '\r';
    /// <summary>
    /// Last language column of the text tables, read when a translation is empty.
    /// </summary>
    public const int DEFAULT_LANGUAGE_ID = 10;
    /// <summary>
    /// Skill times are milliseconds in the table and seconds in the game.
    /// </summary>
    public const float REAL_TIME_TO_SKILL_TIME = 0.001f;
    /// <summary>
    /// Skill ranges are centimetres in the table and metres in the game.
    /// </summary>
    public const float Unit_Scale = 0.01f;
    public const int YES = 1;
    public const int NO = 0;
    public const int PLAYER_CLASS_DEFAULT = 1;
    /// <summary>
    /// Price of a skill level that the price table does not list.
    /// </summary>
    public const int MAX_SKILL_POINT = 999;
    /// <summary>
    /// Text id of the first item grade name; the grades follow in order.
    /// </summary>
    public const int ITEM_GRADE_NAME_TEXT_ID = 1;
    public const int SKILL_TYPE2_PARTICLE = 2;
    public const int ITEM_TYPE2_SKILL = 1;
    public const int ITEM_TYPE2_PEB_PICK = 2;
    public const int ITEM_TYPE2_PEB_HIT = 3;
    /// <summary>
    /// Skill effect that carries the auto pick level of an item.
    /// </summary>
    public const int IINED_EFFECT_VARIABLE_AUTO_PICK_LEVEL = 100;

    public static class ITEM_SYSTEM
    {
        public const int E_RANK = 1;
        public const int MAX_RANK = 5;
        /// <summary>
        /// Highest item grade (ultra rare).
        /// </summary>
        public const int UR = 4;
    }
}





/// <summary>
/// A serializable int id with value equality. The constructor is private, so instances come from
/// the implicit int conversion or the static factories. Each static helper either wraps the int or
/// returns the stored value, as a long for ToLong and as decimal text for Serialize.
/// </summary>
[System.Serializable]
public class NUID : System.Object
{
    public int value;

    NUID(int _value)
    {
        value = _value;
    }

    public override bool Equals( System.Object obj )
    {
        // Types must match exactly, so a derived type or a boxed int never equals a NUID, even
        // with the same value.
        if (obj == null || obj.GetType() != typeof(NUID))
            return false;

        return value == ((NUID)obj).value;
    }

    public override int GetHashCode()
    {
        // Hashes the int, so NUIDs that compare equal land in the same dictionary bucket.
        return value.GetHashCode();
    }

    public static implicit operator NUID( int a )
    {
        return new NUID( a );
    }

    public static implicit operator int( NUID a )
    {
        return a.value;
    }

    // Ids are handed out from 1, so 0 is no object; the owner key stands for this client.
    public static readonly NUID INVALID = 0;
    public const int OWNER_UUID = 0;

    public static NUID Create(int id)
    {
        return new NUID(id);
    }

    public static NUID Key(int uuid)
    {
        return new NUID(uuid);
    }

    public static NUID MakeNetworkUID(int uuid)
    {
        return new NUID(uuid);
    }

    public static int GetValue(NUID id)
    {
        return id.value;
    }

    /// <summary>
    /// Each of these aliases forwards to Create or GetValue, and none of them splits the int into
    /// parts.
    /// </summary>
    public static NUID BuildNUID(int id) { return Create(id); }
    public static int ToInt(NUID id) { return GetValue(id); }
    public static int ToIndex(NUID id) { return GetValue(id); }
    public static int GetPlayerNumberID(NUID id) { return GetValue(id); }
    public static int GetOwnerNUID(NUID id) { return GetValue(id); }
    public static int GetObjectID(NUID id) { return GetValue(id); }
    public static int GetNetID(NUID id) { return GetValue(id); }
    public static int GetComponentIDFromNUID(NUID id) { return GetValue(id); }
    public static int GetSubID(NUID id) { return GetValue(id); }
    public static int SyncMap(NUID id) { return GetValue(id); }
    public static int extractNUID(NUID id) { return GetValue(id); }
    public static int ConvertToHost(NUID id) { return GetValue(id); }
    public static int Convert(NUID id) { return GetValue(id); }
    public static int ToUUID(NUID id) { return GetValue(id); }
    public static long ToLong(NUID id) { return GetValue(id); }
    public static string Serialize(NUID id) { return GetValue(id).ToString(); }
}

public class User
{
    string _name;
    string _message;

    public User()
    {
    }

    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }

    public string Message
    {
        get { return _message; }
        set { _message = value; }
    }
}

/// <summary>
/// Keeps an int only as val * 11 + 20141107 in a long field. Example: SetValue(5) stores 20141162,
/// and GetValue gives (20141162 - 20141107) / 11 = 5.
/// </summary>
public class ProtectedIntData
{
    private const long key = 20141107;
    private const long mask = 11;
    private long realintValue;

    public ProtectedIntData()
    {
        // Zero is stored as the key itself, so a new instance reads back 0.
        SetValue(0);
    }

    public int GetValue()
    {
        return (int)((realintValue - key) / mask);
    }

    public void SetValue(int val)
    {
        // mask is a long, so the product is computed as a long and ints near the range limits do
        // not wrap before the key is added.
        realintValue = val * mask + key;
    }
}

/// <summary>
/// Uses the same scheme for floats: SetValue(2.5f) stores 2.5 * 11 + 1107 = 1134.5, and GetValue
/// returns (1134.5 - 1107) / 11 = 2.5.
/// </summary>
public class ProtectedFloatData
{
    private const float key = 1107;
    private const float mask = 11;
    private float realfloatValue;

    public ProtectedFloatData()
    {
        SetValue(0);
    }

    public float GetValue()
    {
        return (realfloatValue - key) / mask;
    }

    public void SetValue(float val)
    {
        realfloatValue = val * mask + key;
    }
}

public struct NetworkRelayData
{
    public int intData;
    public string strData;

    public NetworkRelayData(int i, string s)
    {
        intData = i;
        strData = s;
    }
}

// 콜백으로 이벤트 처리를 해결하기 위한 핸들러
public class CallbackHandler
{
    // 함수가 포함되어 있는 GameObject
    GameObject _receiver;
    // 실행할 함수 이름
    string _method;
    // 이번에 실행하는 함수를 한번으로 할 것인지
    bool _isRemoveAfterCallback;

    /// <summary>
    /// removeAfterCallback makes the handler fire once, because the receiver is dropped after the
    /// first delivery.
    /// </summary>
    public CallbackHandler(GameObject tar, string method, bool removeAfterCallback = false)
    {
        _receiver = tar;
        _method = method;
        _isRemoveAfterCallback = removeAfterCallback;
    }

    public void Callback(object value)
    {
        // Unity's object test is false for a null or destroyed GameObject, so a spent one-shot
        // handler or a dead receiver makes this call do nothing.
        if ( _receiver )
        {
            // With DontRequireReceiver, no error is raised when no component on the object has a
            // method of that name.
            _receiver.SendMessage(_method, value, SendMessageOptions.DontRequireReceiver);

            if (_isRemoveAfterCallback)
                _receiver = null;
        }
    }
}

public class NpMove
{
    // 패킷의 Header, 파싱을 위해 필요
    int _protocol;

    public int protocol
    {
        set { _protocol = value; }
        get { return _protocol; }
    }

    int _player;

    public int player
    {
        set { _player = value; }
        get { return _player; }
    }

    float _direction;
    int _action;

    public float direction
    {
        set { _direction = value; }
        get { return _direction; }
    }

    public int action
    {
        set { _action = value; }
        get { return _action; }
    }
}
// 네트워크 전송부 Protocol
public class NpProtocol
{
    // 패킷의 Header, 파싱을 위해 필요
    int _protocol;

    public int protocol
    {
        set { _protocol = value; }
        get { return _protocol; }
    }

    string _packet;

    public string packet
    {
        set { _packet = value; }
        get { return _packet; }
    }
}
