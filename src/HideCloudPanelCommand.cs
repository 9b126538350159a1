/*
 * Destroys the child named CloudPanel under the context view, the object ShowCloudPanelCommand
 * creates; FindChild yields null when it is absent, making the call throw.
 */
using Branono;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using UnityEngine;

internal class HideCloudPanelCommand : EventCommand
{
    #region inject ContextView

    [Inject(ContextKeys.CONTEXT_VIEW)]
    public GameObject ContextView { get; set;}

    #endregion inject ContextView
	public override void Execute ()
	{
        GameObject.Destroy(ContextView.transform.FindChild("CloudPanel").gameObject);
    }
}
