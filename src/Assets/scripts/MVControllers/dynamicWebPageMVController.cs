/*
 * Binds a DynamicWebPage scene node to a row graphic. It copies the node's bold-text flag, mirrors
 * hide and disable from the node, and in EditUI mode opens an edit controller that can remove the
 * node. It also subscribes to the shared web page manager's update event for its whole lifetime.
 * Destroy releases that subscription and stops any web loader it holds.
 */
using syvelin.Unity;
using syvelin.Eden;
using syvelin.Eden.SceneGraph;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

internal class dynamicWebPageMVController : IBaseMVController
{
	public syvelin.Eden.IEveClientController Eve
	{
		get
		{
			return this._eve;
		}
	}

	public syvelinIGui3dEveRowProController BaseGfx
	{
		get
		{
			return this._baseGfx;
		}
	}

	public syvelinIGui3dBaseController baseGfx
	{
		get
		{
			return this._baseGfx;
		}
	}

	public string referenceID
	{
		get
		{
			if (this._node != null)
			{
				return this._node.reference;
			}
			return "-1";
		}
	}

	public syvelin.Eden.SceneGraph.Base nodeBase
	{
		get
		{
			return this._node;
		}
	}

	public dynamicWebPageMVController(syvelin.Eden.SceneGraph.DynamicWebPage node, syvelin.Eden.IEveClientController eve, syvelinIGui3dEveRowProController baseGfx, msSceneController msSceneController = null)
	{
		this._node = node;
		this._eve = eve;
		this._baseGfx = baseGfx;
		this._webManager = msUtility.WebPageManager();
		this._msSceneController = msSceneController;
		// The manager subscription is made even without a node or graphic. Destroy therefore
		// always removes it, which relies on _webManager having been set here.
		this._webManager.onUpdate += this.onUpdate;
		if (this._node != null && this._baseGfx != null)
		{
			this._baseGfx.boldText = this._node.boldText;
			this._node.onGuiBehaviourChangeCallback += this.onGuiBehaviourChangeCallback;
			this._baseGfx.onClickComponentCallback += this.onBuildOptions;
			// Calling the handler directly applies the node's current hide and disable state at
			// once.
			this.onGuiBehaviourChangeCallback(this._node);
		}
	}

	public void Destroy()
	{
		if (this._node != null)
		{
			this._node.onGuiBehaviourChangeCallback -= this.onGuiBehaviourChangeCallback;
		}
		this._webManager.onUpdate -= this.onUpdate;
		// The loader is stopped before its reference is dropped.
		if (this.web != null)
		{
			this.web.Stop();
			this.web = null;
		}
		this._eve = null;
		this._node = null;
		this._baseGfx = null;
	}

	public void UpdatePresentation()
	{
		if (this._baseGfx != null)
		{
			this._baseGfx.Update();
		}
	}

	private void onGuiBehaviourChangeCallback(syvelin.Eden.SceneGraph.Base sender)
	{
		this._baseGfx.IsHide = sender.isHide;
		this._baseGfx.IsDisable = sender.isDisable;
	}

	private bool isValid()
	{
		return this._baseGfx != null && this._eve != null && this._node != null;
	}

	private void onBuildOptions()
	{
		// Options are only built in EditUI mode; every other mode returns.
		EEditMode editMode = msUtility.editMode;
		if (editMode == EEditMode.Normal)
		{
			return;
		}
		if (editMode != EEditMode.EditUI)
		{
			return;
		}
		editUIMVController editUIMVController = new editUIMVController(this._node, this._baseGfx, true);
		editUIMVController.onRemoveClicked = delegate(editUIMVController sender)
		{
			// Removal detaches the node from its parent, then refreshes the scene controller's
			// current node when one was given.
			this._node.parent.RemoveChild(this._node);
			if (this._msSceneController != null)
			{
				this._msSceneController.RefreshCurrentNode();
			}
		};
	}

	private void onUpdate()
	{
	}

	private void CalculateInsets()
	{
	}

	private syvelin.Eden.SceneGraph.DynamicWebPage _node;

	private syvelin.Eden.IEveClientController _eve;

	private syvelinIGui3dEveRowProController _baseGfx;

	private msSceneController _msSceneController;

	private msWebLoader web;

	/// <summary>
	/// Obtained from msUtility.WebPageManager() in the constructor and used for the update
	/// subscription.
	/// </summary>
	private WebPageManager _webManager;

	private Queue<string> _webPageQueue = new Queue<string>();
}
