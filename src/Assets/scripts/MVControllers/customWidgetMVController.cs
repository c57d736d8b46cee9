/*
 * Shows a CustomWidget scene node as an image control. The node's value is decoded from Base64
 * into a texture for the image graphic, and the graphic is reloaded whenever the node reports an
 * All change. Pressing the graphic sets the node's userClick child to 1, and releasing it sets it
 * to 0 and opens the node's map template. Model changes on the node or on userClick are sent to
 * the eve client. In EditUI mode a click opens an edit controller that can remove the node.
 * Destroy detaches the node callbacks and clears the references, after which the change handlers
 * do nothing.
 */
using syvelin.Unity;
using syvelin.Eden;
using syvelin.Eden.SceneGraph;
using System;
using System.Collections.Generic;
using UnityEngine;

internal class customWidgetMVController : IBaseMVController
{
	public syvelin.Eden.IEveClientController Eve
	{
		get
		{
			return this._eve;
		}
	}

	public syvelinIGui3dEveImageProController BaseGfx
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

	public customWidgetMVController(syvelin.Eden.SceneGraph.CustomWidget node, syvelin.Eden.IEveClientController eve, syvelinIGui3dEveImageProController baseGfx, msSceneController msSceneController = null)
	{
		this._node = node;
		this._eve = eve;
		this._baseGfx = baseGfx;
		this._msSceneController = msSceneController;
		// Without both a node and a graphic nothing is wired, so the controller stays inert.
		if (this._node != null && this._baseGfx != null)
		{
			this._node.onGuiBehaviourChangeCallback += this.onGuiBehaviourChangeCallback;
			this._node.onValueChangeCallback += this.onValueChangeCallback;
			// The handlers are attached before ComputeGuiBehaviour, so any hide or disable change
			// it raises reaches the graphic.
			this._node.ComputeGuiBehaviour();
			this._baseGfx.onClickComponentCallback += this.onBuildOptions;
			// The value holds the image as Base64 text; text that isn't valid Base64 makes
			// Convert.FromBase64String throw a FormatException out of the constructor.
			byte[] data = Convert.FromBase64String(this._node.value);
			// A 2x2 placeholder is used unless the node gives both a positive width and a positive
			// height. In that case the placeholder is destroyed and a texture of that size is
			// made, and LoadImage then fills it with the decoded image.
			Texture2D texture2D = new Texture2D(2, 2);
			if (this._node.heigth > 0 && this._node.width > 0)
			{
				UnityEngine.Object.Destroy(texture2D);
				texture2D = new Texture2D(this._node.width, this._node.heigth);
			}
			if (this._node.userClick != null)
			{
				this._node.userClick.onValueChangeCallback += this.onUserClickValueChangeCallback;
			}
			texture2D.LoadImage(data);
			this._baseGfx.image = texture2D;
			this._baseGfx.letterBox = true;
			this._baseGfx.imageColor = Color.white;
			this._baseGfx.item.mesh.isEmpty = true;
			this._baseGfx.item.mesh.Update();
			this._baseGfx.isSwitch = true;
			// Press and release are ignored while the node is disabled or hidden. userClick goes
			// to 1 on press and back to 0 on release, so a full click appears as a 1-then-0 pulse.
			this._baseGfx.onDownCallback += delegate(syvelinIGui3dEveImageProController sender, int index)
			{
				if (!this._node.isDisable && !this._node.isHide)
				{
					if (this._node.userClick != null)
					{
						this._node.userClick.SetValue(1);
					}
				}
			};
			this._baseGfx.onUpCallback += delegate(syvelinIGui3dEveImageProController sender, int index)
			{
				if (!this._node.isDisable && !this._node.isHide)
				{
					if (this._node.userClick != null)
					{
						this._node.userClick.SetValue(0);
					}
					// The map template opens on release even when the node has no userClick child.
					this._node.OpenMapTemplate();
				}
			};
			this._baseGfx.Update();
		}
	}

	public void Destroy()
	{
		if (this._node != null)
		{
			CustomWidget node = this._node;
			node.onGuiBehaviourChangeCallback -= this.onGuiBehaviourChangeCallback;
			node.onValueChangeCallback -= this.onValueChangeCallback;
			if (node.userClick != null)
			{
				node.userClick.onValueChangeCallback -= this.onUserClickValueChangeCallback;
			}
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

	private void onValueChangeCallback(syvelin.Eden.SceneGraph.Base sender, EChanger eChanger)
	{
		// After Destroy the references are null, so late change notifications are dropped here.
		if (!this.isValid())
		{
			return;
		}
		switch (eChanger)
		{
		case EChanger.All:
		{
			// An All change rebuilds the texture the same way as the constructor. The previous
			// image is destroyed before the swap so replaced textures are not left alive.
			byte[] data = Convert.FromBase64String(this._node.value);
			Texture2D texture2D = new Texture2D(2, 2);
			if (this._node.heigth > 0 && this._node.width > 0)
			{
				UnityEngine.Object.Destroy(texture2D);
				texture2D = new Texture2D(this._node.width, this._node.heigth);
			}
			texture2D.LoadImage(data);
			UnityEngine.Object.Destroy(this._baseGfx.image);
			this._baseGfx.image = texture2D;
			this._baseGfx.letterBox = true;
			this._baseGfx.imageColor = Color.white;
			this._baseGfx.Update();
			return;
		}
		case EChanger.Model:
			// Model changes are forwarded to the eve client as they are.
			this._eve.DispatchNodeValue(sender);
			return;
		default:
			return;
		}
	}

	private void onUserClickValueChangeCallback(syvelin.Eden.SceneGraph.Base sender, EChanger eChanger)
	{
		if (this.isValid() && eChanger == EChanger.Model)
		{
			this._eve.DispatchNodeValue(sender);
		}
	}

	private bool isValid()
	{
		return this._baseGfx != null && this._eve != null && this._node != null;
	}

	private void onBuildOptions()
	{
		// Options are only built in EditUI mode; every other mode, Normal included, returns
		// without doing anything.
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
			// Removal detaches the node from its parent, then asks the scene controller, when one
			// was given, to refresh the current node.
			this._node.parent.RemoveChild(this._node);
			if (this._msSceneController != null)
			{
				this._msSceneController.RefreshCurrentNode();
			}
		};
	}

	private syvelin.Eden.SceneGraph.CustomWidget _node;

	private syvelin.Eden.IEveClientController _eve;

	private syvelinIGui3dEveImageProController _baseGfx;

	private msSceneController _msSceneController;
}
