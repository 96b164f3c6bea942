/*
 * Wraps the protocol's raw numeric identifiers in small structs, so a room ID, a category ID and a
 * user number cannot be swapped by mistake. Implicit conversions from the number keep construction
 * short, while getting the number back requires an explicit cast. The file also holds the login
 * membership codes and the library start-up interface.
 */
using System;

namespace KLP
{
    /// <summary>
    /// Correlation key of a request; the server echoes it in the answer's Request_key.
    /// </summary>
    [Serializable]
    public struct RequestKey
    {
        /// <summary>
        /// Holds 0, the same value that a default RequestKey has.
        /// </summary>
        public static readonly RequestKey K0 = new RequestKey(0);

        private long value;

        public RequestKey(long value)
        {
            this.value = value;
        }

        public static implicit operator RequestKey(long value) { return new RequestKey(value); }
        /// <summary>
        /// The cast narrows the stored long to int, so the value comes through unchanged only when
        /// it lies within int range.
        /// </summary>
        public static explicit operator int(RequestKey key) { return (int)key.value; }
        /// <summary>
        /// Builds a new key one higher. Applied to a variable, key++ stores the new key back, so a
        /// key of 41 becomes 42.
        /// </summary>
        public static RequestKey operator ++(RequestKey key) { return new RequestKey(key.value + 1); }

        public override string ToString() { return value.ToString(); }
    }

    /// <summary>
    /// Game server number of a user.
    /// </summary>
    [Serializable]
    public struct GSN : IEquatable<GSN>
    {
        private long value;

        public GSN(long value)
        {
            this.value = value;
        }

        public static implicit operator GSN(long value) { return new GSN(value); }
        public static explicit operator long(GSN gsn) { return gsn.value; }

        /// <summary>
        /// Equality and the hash code both use the stored long, which lets GSN serve as a
        /// Dictionary key.
        /// </summary>
        public bool Equals(GSN other) { return value == other.value; }
        public override bool Equals(object obj) { return obj is GSN && Equals((GSN)obj); }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return value.ToString(); }
    }

    /// <summary>
    /// Service (game) number.
    /// </summary>
    [Serializable]
    public struct SSN
    {
        private int value;

        public SSN(int value)
        {
            this.value = value;
        }

        public static implicit operator SSN(int value) { return new SSN(value); }
        public static explicit operator int(SSN ssn) { return ssn.value; }

        public override string ToString() { return value.ToString(); }
    }

    [Serializable]
    public struct RoomID
    {
        private long value;

        public RoomID(long value)
        {
            this.value = value;
        }

        public static implicit operator RoomID(long value) { return new RoomID(value); }
        public static explicit operator long(RoomID id) { return id.value; }

        public override string ToString() { return value.ToString(); }
    }

    [Serializable]
    public struct CategoryID
    {
        private int value;

        public CategoryID(int value)
        {
            this.value = value;
        }

        public static implicit operator CategoryID(int value) { return new CategoryID(value); }
        public static explicit operator int(CategoryID id) { return id.value; }

        public override string ToString() { return value.ToString(); }
    }

    /// <summary>
    /// Address of a contents object (a user, a room, ...).
    /// </summary>
    [Serializable]
    public struct ObjectId
    {
        /// <summary>
        /// Public mutable fields, unlike the wrapper structs above. Because ObjectId is a struct,
        /// changing a copy leaves the original untouched.
        /// </summary>
        public ObjectType type;
        public long serial;

        public ObjectId(ObjectType type, long serial)
        {
            this.type = type;
            this.serial = serial;
        }
    }

    /// <summary>
    /// Account type of a login; the login server reads it as a number.
    /// </summary>
    public enum MembershipType
    {
        /// <summary>
        /// These numbers must stay fixed; inserting or reordering members must not shift them.
        /// </summary>
        kMemberShipTypeBribevel = 1,
        kMemberShipTypeFB = 2,
        kMemberShipTypeBribevelClient = 3,
        kMemberShipTypeGoogle = 4,
    }

    public interface IOptUnity
    {
        bool InitLibrary();
    }
}
