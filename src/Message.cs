using Boomlagoon.JSON;

/// <summary>
/// An inbox message between friends: "askBalloon" asks for an explosive balloon, "sendBalloon"
/// gives one.
/// </summary>
public class Message
{
	public string type;
	public string receiverId;
	public Friend sender;

	/// <summary>
	/// The keys are those GetInboxCommand reads back from the server.
	/// </summary>
	public JSONObject toJSON()
	{
		JSONObject json = new JSONObject();
		json.Add("type", type);
		json.Add("receiverId", receiverId);
		json.Add("senderId", sender.id);
		json.Add("senderName", sender.name);
		json.Add("senderPicture", sender.imgURL);
		return json;
	}
}
