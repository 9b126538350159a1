/*
 * Carries the fields of one Open Graph share for the share command, which skips the share when
 * explicitOG is false and the user is logged out.
 */
using Facebook;

public class OGData {

    public string title;
    public string desc;
    public string imgURL;
    public string action;
    public string obj;
    public bool explicitOG;
    public string otherFbuid;
    public FacebookDelegate callback { get; set; }

    public OGData(string Title, string Desc, string ImgURL, string Action, string Obj, bool ExplicitOG, string OtherFbuid, FacebookDelegate Callback=null) {
        title = Title;
        desc = Desc;
        imgURL = ImgURL;
        action = Action;
        obj = Obj;
        explicitOG = ExplicitOG;
        otherFbuid = OtherFbuid;
        callback = Callback;
    }

    /// <summary>
    /// Same as the first constructor, but leaves otherFbuid null for shares not aimed at another
    /// user.
    /// </summary>
    public OGData(string Title, string Desc, string ImgURL, string Action, string Obj, bool ExplicitOG, FacebookDelegate Callback=null) {
        title = Title;
        desc = Desc;
        imgURL = ImgURL;
        action = Action;
        obj = Obj;
        explicitOG = ExplicitOG;
        callback = Callback;
    }
}
