namespace WSBSystem
{
    public enum CardCollectionArgActions					
    {
		ADD_ACT = 1,
		Delete_ACT = 2,
    }
    public enum APPID
    {
        Outlook = 1,
        Google = 2,
        WCXF = 4,
        Text = 5,
        Image = 6
    }
    public enum CMDID
    {
        //switch active windows
        CMSWitchView = 1,
        //open google maps
        CMOpenGoogleAddress = 2,
        //Send e-mail
        CMSendMail = 3,
        //newoutlook_web_browser
        CMOpenWeb = 4,
        //merge card
        CMMergeCard = 5,
        //separate card
        CMSeparateCard = 6,
        //export cards
        CMExportCard = 7,
        //delete cards
        CMDeleteCard = 8,
        //無編輯
        CMMakeUnEdit = 9,
        //有編輯
        CMMakeEdit = 10,
        CMDDisplayOpt = 11,
        CMSetCategory = 12,
        //專案作業
        CMPrjoectOperate = 13
	}
}
