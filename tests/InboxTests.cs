/*
 * Tests the Map inbox. Inbox builds the served message list, and OnMap serves it at player 1001's
 * inbox path, logs in through FacebookTests and moves to the Map. Texts reads the popup rows back
 * as label text. Tests click inbox buttons and check balloon counts, what was posted to
 * inbox/post/<id>.json and facebook/requests.json, the InboxModel and NativeUI alerts. The last
 * two tests drive the rating popup through Level.winLevels and PopupsEvent.PUSH_POPUP.
 */
using System.Collections.Generic;
using Branono;
using Branono.Services;
using UnityEngine;
using Xunit;

public class InboxTests
{
	/// <summary>
	/// Takes alternating type and sender, so ("sendBalloon","Bob","askBalloon","Cy") gives two
	/// messages. Each sender serves as both id and name, and every receiver is 1001, the id in
	/// FacebookTests.Me.
	/// </summary>
	static string Inbox(params string[] typeAndSender)
	{
		List<string> messages = new List<string>();
		for (int i = 0; i < typeAndSender.Length; i += 2)
		{
			messages.Add("{\"type\":\"" + typeAndSender[i] + "\",\"receiverId\":\"1001\",\"senderId\":\"" + typeAndSender[i + 1]
				+ "\",\"senderName\":\"" + typeAndSender[i + 1] + "\",\"senderPicture\":\"http://pics/x\"}");
		}
		return "[" + string.Join(",", messages) + "]";
	}

	// Logged in on Home with that inbox on the server, then on the Map.
	static World OnMap(World world, string inbox)
	{
		// A null inbox serves nothing at the inbox path, which the failed-fetch test uses.
		if (inbox != null) world.Serve("inbox/get/1001.json", inbox);
		FacebookTests.LoggedIn(world);
		FacebookTests.ToMap(world);
		return world;
	}

	// The texts of the active labels of that name (the rows of a popup).
	static List<string> Texts(string name)
	{
		List<string> texts = new List<string>();
		foreach (GameObject go in Engine.Objects)
		{
			// Only active objects count, so hidden rows are left out and an empty list means the
			// popup shows no row.
			if (go.name == name && go.activeInHierarchy) texts.Add(go.GetComponent<UILabel>().text);
		}
		return texts;
	}

	[Fact]
	public void TheServedInboxShowsOnTheMapAndInThePopup()
	{
		using (World world = OnMap(new World(), Inbox("sendBalloon", "Bob", "askBalloon", "Cy")))
		{
			// The Map's counter shows the number of served messages.
			Assert.Equal("2", world.Text("countInbox"));
			world.Click("inBoxBtn");
			Assert.Equal(new[] { "Bob", "Cy" }, Texts("firstname"));
			Assert.Equal(new[] { "sent you an explosive balloon", "is asking you for an explosive balloon!" }, Texts("messageTxt"));
		}
	}

	[Fact]
	public void AcceptingAGiftAddsABalloonAndAnAskSendsOneBackAndBothAreDeleted()
	{
		// Started again once logged in, so the first connection's balloons are given before the gift.
		World world = FacebookTests.LoggedIn(new World().Serve("inbox/get/1001.json", Inbox("sendBalloon", "Bob", "askBalloon", "Cy"))).Start();
		FacebookTests.ToMap(world);
		using (world)
		{
			// The baseline is read on the Map before the popup opens, so accepting the gift should
			// add exactly one.
			int explosive = Balloon.Balloons[BalloonType.EXPLOSIVE].Quantity;
			world.Click("inBoxBtn");
			// The check button selects the messages and validButton answers them: Bob's gift adds
			// a balloon and Cy's ask sends one back.
			world.Click("popup/checkButton");
			world.Click("validButton");
			Assert.Equal(explosive + 1, Balloon.Balloons[BalloonType.EXPLOSIVE].Quantity);
			string answer = world.Served("inbox/post/Cy.json");
			// The inbox post carries the message as an escaped JSON string, hence the
			// backslash-quoted fields: a sendBalloon from 1001, Ada, to Cy.
			Assert.Contains("\\\"type\\\":\\\"sendBalloon\\\",\\\"receiverId\\\":\\\"Cy\\\",\\\"senderId\\\":\\\"1001\\\",\\\"senderName\\\":\\\"Ada\\\"", answer);
			Assert.Contains("\"to\":[\"Cy\"]", world.Served("facebook/requests.json"));
			// Answered messages leave both the model and the popup.
			Assert.Empty(world.Get<InboxModel>().messages);
			Assert.Empty(Texts("firstname"));
			// After a restart and a new fetch, the gift is not given again.
			world.Start();
			FacebookTests.ToMap(world);
			Assert.Equal(explosive + 1, Balloon.Balloons[BalloonType.EXPLOSIVE].Quantity);
			Assert.Empty(world.Get<InboxModel>().messages);
		}
	}

	[Fact]
	public void AFailedFetchShowsTheNetworkAlert()
	{
		using (World world = OnMap(new World(), null))
		{
			// The alert is matched as title, text and button joined by " | ".
			Assert.Contains("Error | Check your network connection. | Ok", ServiceLocator.Instance.NativeUI.Alerts);
		}
	}

	[Fact]
	public void AskingThreeFriendsPostsOneAskToEach()
	{
		using (World world = new World())
		{
			// No invitable friends are served, so the popup lists the three players only.
			world.Serve("facebook/me/friends.json", FacebookTests.Friends("p1", "p2", "p3")).Serve("facebook/me/invitable_friends.json", FacebookTests.Friends());
			// An empty inbox is served rather than none, so the fetch succeeds with no message.
			OnMap(world, "[]");
			world.Click("inBoxBtn");
			Assert.Equal(3, Texts("firstname").Count);
			world.Click("popup/checkButton");
			world.Click("inviteButton");
			foreach (string friend in new[] { "p1", "p2", "p3" })
			{
				// Each post is taken as one line of the Served record, so a single line proves one
				// ask per friend.
				string[] posted = world.Served("inbox/post/" + friend + ".json").Trim().Split('\n');
				Assert.Single(posted);
				Assert.Contains("\\\"type\\\":\\\"askBalloon\\\",\\\"receiverId\\\":\\\"" + friend + "\\\",\\\"senderId\\\":\\\"1001\\\"", posted[0]);
			}
		}
	}

	[Fact]
	public void EveryFifthWinPushesTheRatingPopupUntilItIsAnsweredThenTheFacebookPopup()
	{
		using (World world = new World().Start())
		{
			// Five levels won: the first has a score, so the Map opens no level popup of its own.
			Level.getNextLevel().Score = 1;
			// Five wins push the rating popup here, while four below push nothing.
			Level.winLevels = 5;
			world.Click("startButton", 3);
			Assert.True(world.Shows("noteButton"));
			// Closing rather than answering stores later.
			world.Click("closeButton");
			Assert.Equal("later", world.User.NotationState);
			Level.winLevels = 4;
			world.Dispatch(PopupsEvent.PUSH_POPUP);
			Assert.False(world.Shows("noteButton"));
			Level.winLevels = 5;
			world.Dispatch(PopupsEvent.PUSH_POPUP);
			// Answering with the check button stores never, after which a fifth win pushes the
			// Facebook popup (info1) instead.
			world.Click("checkButton");
			Assert.Equal("never", world.User.NotationState);
			// winLevels is set again before each push rather than relying on its earlier value.
			Level.winLevels = 5;
			world.Dispatch(PopupsEvent.PUSH_POPUP);
			Assert.True(world.Shows("info1"));
			Assert.False(world.Shows("noteButton"));
		}
	}

	[Fact]
	public void ARatedPlayerWithMessagesIsPushedTheInbox()
	{
		using (World world = OnMap(new World(), Inbox("sendBalloon", "Bob")))
		{
			Level.winLevels = 5;
			world.Dispatch(PopupsEvent.PUSH_POPUP);
			// Rating stores the state 0.0.1, which the restart keeps.
			world.Click("noteButton");
			Assert.Equal("0.0.1", world.User.NotationState);
			world.Start();
			Assert.Equal("0.0.1", world.User.NotationState);
			FacebookTests.ToMap(world);
			Level.winLevels = 5;
			world.Dispatch(PopupsEvent.PUSH_POPUP);
			// With the rating answered and a message waiting, the push opens the inbox, whose
			// validButton shows.
			Assert.True(world.Shows("validButton"));
		}
	}
}
