/*
 * Holds a user's name, user id, object id and subscriber id as a serializable record whose
 * properties map to XML elements, starting as empty strings and zeros.
 */
namespace BeldaNex.Services.ESignature
{
    using System;
    using System.Xml.Serialization;

    [Serializable]
    public class ESignUser
    {
        private string name = "";
        private int objectId = 0;
        private int subscriberId = 0;
        private string userId = "";

        [XmlElement]
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        [XmlElement]
        public string UserId
        {
            get { return this.userId; }
            set { this.userId = value; }
        }

        [XmlElement]
        public int ObjectId
        {
            get { return this.objectId; }
            set { this.objectId = value; }
        }

        [XmlElement]
        public int SubscriberId
        {
            get { return this.subscriberId; }
            set { this.subscriberId = value; }
        }

        public static ESignUser Empty
        {
            // Each read builds a fresh instance, so changes to one Empty value never reach
            // another, and two Empty values are not reference-equal.
            get { return new ESignUser(); }
        }


        public override string ToString()
        {
            // For example, Name "Ann" and UserId "a1" give "Ann (a1)", while defaults give " ()".
            return (this.Name + " (" + this.UserId + ")");
        }

    }
}
