/*
 * Reloads the current level's scene, forcing a garbage collection and running the scene teardown
 * first; collection errors are swallowed so the reload always proceeds.
 */
using System;
using strange.extensions.command.impl;
using UnityEngine;
using Branono.Views;

public class RestartLevelCommand : EventCommand
{
	
	public RestartLevelCommand() { }
	
	public override void Execute ()
	{
        try
        {
            GC.Collect();
        }
        catch (Exception)
        {
        }
		UnityProjectTemplate.Main.prepareSceneToRemove();
		Application.LoadLevel (Level.currentLevel.SceneName);
	}
}
