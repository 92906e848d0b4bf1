/*
 * Declares the shared enumerations of WSBSystem: start-up result codes plus option, mode and
 * command selectors. There is no logic here. Callers compare these values as integers, so
 * renumbering or reordering members changes what any stored value means.
 */
namespace WSBSystem
{
    /// <summary>
    /// Members are implicitly numbered from 0, so ER_IS_SUCESS is 0 and the ten failure codes run
    /// from 1 to 10.
    /// </summary>
    public enum ER_InitSys
    {
        ER_IS_SUCESS,
        ER_IS_OBJECT_INFO_INITFAIL,
        ER_IS_SCANPRODUCT_NOT_SUPPORT,
        ER_IS_SCAN_INITFAIL,
        ER_IS_PROJECT_INIT_FAIL,
        ER_IS_KERNEL_INIT_FAIL,
        ER_IS_KERNEL_SERIAL_FAIL,
        ER_IS_PROJECT_CANOT_CRATEED,
        ER_IS_PROJECT_READ_ONLY,
        ER_IS_PROJECT_CANNT_OPEND,
        ER_IS_PROJECT_CREATE_EXIST_ERROR
    }
    public enum OptionID
    {
        OPID_GENERAL         = 1,
        OPID_SCAN            = 2,
        OPID_DISPLAY_FIELD   = 3,
        OPID_USERDEFINE      = 4,
        OPID_PERSONALINFO    = 5,
        OPID_RECOG           = 6,
        OPID_DATAEXCHANGE    = 7
    };

    /// <summary>
    /// Numbering starts at 1, so a default value of 0 matches no member. The same holds for each
    /// other enum here that starts at 1.
    /// </summary>
    public enum WCUDUserfor
    {
        UD_ASIA = 1,
        UD_ALPHA,
        UD_UNRECOG
    }

    public enum SendMailType
    {
        mailto = 1,
        mailcc,
        mailbcc,
        mailattachment
    }

    public enum ValidateUsefor
    {
        VUFSUCCESS = 1,
        VUFNAMEEMPTY,
        VUFKEYEMPTY
    }

    public enum SNSupportFunc
    {
        SF_SYNC = 1,
        SF_EXPORT,
        SF_IMPORT
    }

    /// <summary>
    /// Numbered from 0 with no gaps, so OP_ID through OP_SEL_OL_FOLDER cover 0 to 9.
    /// </summary>
    public enum SNOpt
    {
        OP_ID = 0,
        OP_PW,
        OP_CONFILTE,
        OP_DBPATH,
        OP_SECTORKEN,
        OP_CLEARSYNCMAP,
        OP_CLEARIDPW,
        OP_ISCHKDUPLICATE,
        OP_ISIMPORTCATEINFO,
        OP_SEL_OL_FOLDER
    }

    public enum SNConfilteRule
    {
        CR_APPWIN = 1,
        CR_WCWIN,
        CR_BYDATE
    }

    public enum ViewMode
    {
        VM_LIST = 1,
        VM_DETAIL,
        VM_IMAGE
    }

    /// <summary>
    /// ECmd_NONE names 0, so a default EditCmd matches a member.
    /// </summary>
    public enum EditCmd
    {
        ECmd_NONE = 0,
        EC_NEWCARD = 1,
        EC_NEW_SAME_COMPANY_CARD,
        EC_CURRENT_CARD_EDIT
    }
}
