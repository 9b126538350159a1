/*
 * Holds a friend-list request as a count and a type, where the type is meant to be one of the
 * three string constants.
 */
using System;
using UnityEngine;
using Boomlagoon.JSON;

public class FriendRequest
{
	public const string ALL = "FriendRequest.ALL";
	public const string PLAYERS = "FriendRequest.PLAYERS";
	public const string INVITABLE = "FriendRequest.INVITABLE";
	
	public FriendRequest(int Count, string Type)
	{
		count = Count;
		type = Type;
	}
	
	public int count { get; set; }
	public string type { get; set; }
}
