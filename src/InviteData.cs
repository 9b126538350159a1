/*
 * Carries the arguments of a Facebook app request: message, title, extra data, the recipient
 * friend ids and an optional callback that defaults to null.
 */
using Facebook;

public class InviteData {

    public string[] friends { get; set; }
    public string message { get; set; }
    public string title { get; set; }
    public string data { get; set; }
    public FacebookDelegate callback { get; set; }

    public InviteData(string Message, string Title, string Data, string[] Friends, FacebookDelegate Callback=null) {
        title = Title;
        message = Message;
        data = Data;
        friends = Friends;
        callback = Callback;
    }
}
