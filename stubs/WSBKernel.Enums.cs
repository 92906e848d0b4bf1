/*
 * WSBKernel enums: small working replacement for the card model's ids. The members are the ones
 * WSBSystem names, plus the charsets this build's recognition stand-in offers and the root and
 * recycle-bin categories.
 */
namespace WSBKernel
{
    /// <summary>
    /// The nine list fields. WSField.GetFieldID makes the other ids from a category and an index.
    /// </summary>
    public enum WCFieldID
    {
        WCF_NAME = 1,
        WCF_FIRSTNAME,
        WCF_LASTNAME,
        WCF_JOBTITLE,
        WCF_COMPANY,
        WCF_DEPARTMENT,
        WCF_EMAIL,
        WCF_ADDRESS,
        WCF_LASTMODIFYTIME
    }

    /// <summary>
    /// Field categories; WSBSystem adds 0 to 15 to WC_FIELD_CATE_USRTEXT_START.
    /// </summary>
    public enum WCFieldCateID
    {
        WC_FIELD_CATE_USERDEFINE_START = 0x100,
        WC_FIELD_CATE_USRTEXT_START = 0x200
    }

    public enum WCLabelID
    {
        WCL_SCAN = 1,
        WCL_BCARD,
        WC_LABEL_OUT,
        WC_LABEL_IN
    }

    /// <summary>
    /// Recognition charsets; 0 is invalid.
    /// </summary>
    public enum WRECOG_CharSet
    {
        WCSET_RC_Minimum_Default = 1,
        WCSET_CJK_Minimum,
        CHARSET_PASSPORT,
        WCSET_ENGLISH,
        WCSET_EUROPEAN,
        WCSET_TRAD_CHINESE,
        WCSET_SIMP_CHINESE,
        WCSET_JAPANESE
    }

    /// <summary>
    /// UI languages: the section numbers of the language files.
    /// </summary>
    public enum WCUI_CharSet
    {
        WCUI_ENGLISH = 1,
        WCUI_TRAD_CHINESE
    }

    public enum CARD_USE_FOR
    {
        CARD_USE_FOR_ADD = 1,
        CARD_USE_FOR_SET
    }

    public enum CARD_SIDE_TYPE
    {
        CSTYPE_FRONT = 1,
        CSTYPE_FRONTBACK
    }

    public enum CARD_STATUS
    {
        UNEDIT = 1,
        EDITED
    }

    public enum WCSpecCate
    {
        CI_ROOT = 1,
        CI_RECYCLE,
        CI_BUSINESS_OTHERS,
        CI_HOME_ADDRESS,
        CO_LECTURE,
        CO_EVA_CUSTOMER,
        CO_POT_CUSTOMER,
        CO_DEAL
    }
}
