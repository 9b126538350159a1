/*
 * Loads the scene named by the event payload, after Main prepares the current scene for removal.
 */
using strange.extensions.command.impl;
using UnityProjectTemplate;
using UnityEngine;

public class ChangeSceneCommand : EventCommand 
{
    public override void Execute()
    {
        if(evt == null || evt.data == null) return;
        Main.prepareSceneToRemove();

        string sceneName = evt.data as string;
        Application.LoadLevel(sceneName); 
    }
}
