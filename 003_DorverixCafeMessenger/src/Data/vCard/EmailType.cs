namespace Dorverix.CafeMessenger.Data.vCard
{
    /// <summary>
    /// EmailType
    /// </summary>
    internal enum EmailType
    {
        UnKnown	= 0,
        /// <summary>
        /// Members after UnKnown count up from 1, so AOL is 1 and X400 is 12.
        /// </summary>
        AOL,	//"AOL CompuServe America Online"
        AppleLink,	//"Apple Link Internet"
        ATTmail,	//"AT&TMail"
        CIS,	//"CompuServe Information Service"
        eWorld,	//"eWorld"
        INTERNET,	//"INTERNET Internet"
        IBMMail,	//"IBMMail"
        MCIMail,	//"MCIMail"
        POWERSHARE,	//"POWERSHARE"
        PRODIGY,	//"PRODIGY"
        TLX,	//"TLX"
        X400	//"X.400"
    }
}
