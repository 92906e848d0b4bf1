/*
 * Describes a user-defined field: the field ID it stands for, a display name, a key and a
 * WCUDUserfor kind. Changes go through the Update overloads, which run CheckValidate first and
 * throw when it fails. ToString shows the name, or the display card's field name for FieldID when
 * no name is set.
 */
using WSBKernel;

namespace WSBSystem
{
    public class WCUserDefine
    {
        private WCFieldID _FieldID;
        public WCFieldID FieldID {
            get { return _FieldID; }
            set { _FieldID = value; }
        }
        private string _Name;
        public string Name {
            get { return _Name; }
            set { _Name = value; }
        }
        private string _Key;
        public string Key
        {
            get { return _Key; }
            set { _Key = value; }
        }
        private WCUDUserfor _UserFor;
        public WCUDUserfor UserFor
        {
            get { return _UserFor; }
            set { _UserFor = value; }
        }

        public bool IsValidate()
        {
            if (Name != null && Name.Length > 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// A null or empty name always passes. With a name, the kinds UD_ASIA and UD_ALPHA also
        /// need a non-empty key, so name "Code" with key "" and UD_ASIA gives VUFKEYEMPTY; every
        /// other kind passes on the name alone.
        /// </summary>
        public static ValidateUsefor CheckValidate(string strName, string strKey, WCUDUserfor usfor)
        {
            if (strName != null && strName.Length > 0)
                switch (usfor)
                {
                    case WCUDUserfor.UD_ASIA:
                    case WCUDUserfor.UD_ALPHA:
                        {
                            if(strKey == null || strKey.Length == 0)
                            {
                                return ValidateUsefor.VUFKEYEMPTY;
                            }
                        }
                        break;
                }
            return ValidateUsefor.VUFSUCCESS;
        }
        public WCUserDefine Clone()
        {
            WCUserDefine userDef = new WCUserDefine();

            userDef.FieldID = this.FieldID;
            userDef.Name = this.Name;
            userDef.UserFor = this.UserFor;
            userDef.Key = this.Key;
            return userDef;
        }
        /// <summary>
        /// Copies all four fields from other, or throws and leaves this object unchanged if other
        /// fails CheckValidate.
        /// </summary>
        public void Update(WCUserDefine other)
        {
            if (CheckValidate(other.Name, other.Key, other.UserFor) == ValidateUsefor.VUFSUCCESS)
            {
                FieldID = other.FieldID;
                Name = other.Name;
                UserFor = other.UserFor;
                Key = other.Key;
            }
            else
                throw new System.Exception("not validate update fail");
        }
        public override string ToString()
        {
            if (IsValidate())
                return this.Name;
            else
                return WSSystem.GetSystem().GetDisplayCard().FieldName(this.FieldID);
        }
        /// <summary>
        /// Unlike the other overload, this keeps FieldID and sets only the key, name and kind.
        /// </summary>
        public void Update(string strName, string strKey, WCUDUserfor userfor)
        {
            if (CheckValidate(strName, strKey, userfor) == ValidateUsefor.VUFSUCCESS)
            {
                Key = strKey;
                Name = strName;
                UserFor = userfor;
            }
            else
            {
                throw new System.Exception("userdefine format error");
            }
        }
    }
}
