/*
 * Instantiates the CloudPanel prefab under the context view; renaming it drops Unity's (Clone)
 * suffix so HideCloudPanelCommand can find it by that exact name.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using UnityEngine;

internal class ShowCloudPanelCommand : EventCommand
{
    #region inject ContextView

    [Inject(ContextKeys.CONTEXT_VIEW)]
    public GameObject ContextView { get; set;}

    #endregion inject ContextView
	public override void Execute ()
	{
        GameObject panel = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Views/CloudPanel")) as GameObject;
        panel.name = "CloudPanel";
        panel.transform.parent = ContextView.transform;
    }
}
