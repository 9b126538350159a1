using System;
using System.Collections.Generic;
using UnityEngine;
using Branono;
using Branono.Services;
using strange.extensions.command.impl;


public class CreateWelcomeProcessCommand : Command
{
	public CreateWelcomeProcessCommand() {}
	
	// Injections
	[Inject]
	public INotificationService notification { get; set; }
	
	[Inject]
	public ICloudUserData user { get; set; }
	
	public override void Execute()
	{
		_init();
	}
	/// <summary>
	/// Reschedules the welcome notifications relative to the registration day each time it runs.
	/// </summary>
	private void _init() {
		LocalizationService loc = ServiceLocator.Instance.Localization;
	//		int id, int days, int hours, String launch, String title, String text
		List<object[]> data = new List<object[]>(){	
			new object[]{NotificationConsts.WP1,	1,	19, "utm_source=notification&utm_medium=wp&utm_campaign=WP1", loc.Get("Stupid Pigeon 3"),		loc.Get("Each balloon has unique powers. Find them all in the garage and help that Stupid Pigeon.")},
			new object[]{NotificationConsts.WP2,	2,	13, "utm_source=notification&utm_medium=wp&utm_campaign=WP2", loc.Get("Stupid Pigeon 3"),		loc.Get("TIP: Connect to Facebook to get 3 free balloon!")},
			new object[]{NotificationConsts.WP3,	4,	19, "utm_source=notification&utm_medium=wp&utm_campaign=WP3", loc.Get("Stupid Pigeon 3"),		loc.Get("Come spin the wheel again soon to win bonuses and gold coins!")},
			new object[]{NotificationConsts.WP4,	5,	13, "utm_source=notification&utm_medium=wp&utm_campaign=WP4", loc.Get("Stupid Pigeon 3"),		loc.Get("TIP: Use a patch to use your balloon again straight away!")}       };

		int tsRegister = ((UserDataModel)user).MyUser.TSRegister;
		int tsCurrent = (int)DateUtils.TimeStamp();
		int tsLaunch = 0;
		// TSRegister is in Unix seconds, so registerDate is the registration moment in UTC.
		DateTime registerDate = new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(tsRegister);

		for(int i = 0; i < data.Count; i++)
		{
			int id = (int)data[i][0];
			int days = (int)data[i][1];
			int hours = (int)data[i][2];
			String launch = (string)data[i][3];
			String title = (string)data[i][4];
			String text = (string)data[i][5];

			// Example: registered on day D at 22:00, WP1 fires on D+1 at 19:00; the time of day at
			// registration is dropped.
			DateTime launchDate = new DateTime(registerDate.Year, registerDate.Month, registerDate.Day, hours, 0, 0).AddDays(days);
			tsLaunch = (int)DateUtils.TimeStamp(launchDate);
			// Cancelling first means running this again replaces earlier schedules rather than
			// piling up duplicates.
			notification.CancelLocalNotification(id);
				
			// !! WE NEED TO KEEP THIS CONDITION !! Apple reject the app if some wp are outdated at launch
			if(tsLaunch > tsCurrent) {
				notification.ScheduleLocalNotification(id, title, text, launch, tsLaunch);
			}
		}   

		// add balloons availability wp, that we need to update each time we open the game.
		DateTime balloonsDate = new DateTime(registerDate.Year, registerDate.Month, registerDate.Day, 13, 0, 0).AddDays(7);
		int tsBalloons = (int)DateUtils.TimeStamp(balloonsDate);
		
		notification.CancelLocalNotification(NotificationConsts.ICON);
		// The badge is cancelled and rescheduled on every launch.
		notification.ScheduleBadgeNumberUpdate(NotificationConsts.ICON, 1, tsBalloons, 2);
	}
}
