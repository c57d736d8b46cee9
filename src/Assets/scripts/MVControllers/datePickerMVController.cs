/*
 * Binds a DatePicker scene node to a row date-picker graphic in both directions. Dates picked on
 * the graphic are written to the node with SetValue, and node changes either update the graphic or
 * are dispatched to the eve client. While the node is waiting for a response, the picker is
 * disabled and its row shows a feedback bar. The graphic's timer mode follows the global edit
 * mode. It is synced once in the constructor and then through msUtility.onChangeEditMode, which
 * Destroy unsubscribes. In EditUI mode a click opens an edit controller that can remove the node.
 */
using syvelin.Unity;
using syvelin.Eden;
using syvelin.Eden.SceneGraph;
using System;
using System.Collections.Generic;
using UnityEngine;

public class datePickerMVController : IBaseMVController
{
	public DatePicker DatePickerNode
	{
		get
		{
			return this._datePickerNode;
		}
	}

	public syvelin.Eden.IEveClientController Eve
	{
		get
		{
			return this._eve;
		}
	}

	public syvelinIGui3dEveRowDatePickerProController DatePickerGfx
	{
		get
		{
			return this._datePickerGfx;
		}
	}

	public syvelinIGui3dBaseController baseGfx
	{
		get
		{
			return this._datePickerGfx;
		}
	}

	public string referenceID
	{
		get
		{
			if (this._datePickerNode != null)
			{
				return this._datePickerNode.reference;
			}
			return "-1";
		}
	}

	public syvelin.Eden.SceneGraph.Base nodeBase
	{
		get
		{
			return this._datePickerNode;
		}
	}

	public datePickerMVController(DatePicker datePickerNode, syvelin.Eden.IEveClientController eve, syvelinIGui3dEveRowDatePickerProController datePickerGfx, msSceneController msSceneController = null)
	{
		this._datePickerNode = datePickerNode;
		this._eve = eve;
		this._datePickerGfx = datePickerGfx;
		this._msSceneController = msSceneController;
		// Edit mode is applied before subscribing so the graphic starts in the current mode.
		// onChangeEditMode checks for a null graphic itself, so this runs even without one.
		this.onChangeEditMode(msUtility.editMode);
		msUtility.onChangeEditMode += this.onChangeEditMode;
		if (this._datePickerNode != null && this._datePickerGfx != null)
		{
			this._datePickerGfx.baseItemRow.boldText = this._datePickerNode.boldText;
			this._datePickerNode.onGuiBehaviourChangeCallback += this.onGuiBehaviourChangeCallback;
			this._datePickerNode.onValueChangeCallback += this.onValueChangeCallback;
			this._datePickerGfx.dateOnly = this._datePickerNode.dateOnly;
			this._datePickerGfx.Value = this._datePickerNode.value;
			// User picks are only written back to the node. Sending values to the eve client
			// happens in onValueChangeCallback on a Model change.
			this._datePickerGfx.onValueChange += delegate(syvelinIGui3dEveRowDatePickerProController sender)
			{
				this._datePickerNode.SetValue(sender.Value);
			};
			this._datePickerNode.ComputeGuiBehaviour();
			this._datePickerGfx.onClickComponentCallback += this.onBuildOptions;
			// Waiting for a response disables the picker even when the node itself is enabled.
			this._datePickerGfx.IsDisable = (this._datePickerNode.isWaitingResponse || this._datePickerNode.isDisable);
			this._datePickerGfx.baseItemRow.isFeedbackBarVisible = this._datePickerNode.isWaitingResponse;
			this._datePickerGfx.Update();
			this._datePickerGfx.baseItemRow.Update();
		}
	}

	public void Destroy()
	{
		// The edit-mode event is unsubscribed unconditionally because the constructor attaches it
		// even when the node or graphic is null.
		msUtility.onChangeEditMode -= this.onChangeEditMode;
		if (this._datePickerNode != null)
		{
			this._datePickerNode.onValueChangeCallback -= this.onValueChangeCallback;
			this._datePickerNode.onGuiBehaviourChangeCallback -= this.onGuiBehaviourChangeCallback;
		}
		this._eve = null;
		this._datePickerNode = null;
		this._datePickerGfx = null;
	}

	public void UpdatePresentation()
	{
		if (this._datePickerGfx != null)
		{
			this._datePickerGfx.Update();
		}
	}

	private void onGuiBehaviourChangeCallback(syvelin.Eden.SceneGraph.Base sender)
	{
		this._datePickerGfx.IsHide = sender.isHide;
		// A pending response overrides the node's own disable flag.
		if (!this._datePickerNode.isWaitingResponse)
		{
			this._datePickerGfx.IsDisable = sender.isDisable;
		}
		else
		{
			this._datePickerGfx.IsDisable = true;
		}
		this._datePickerGfx.Update();
		this._datePickerGfx.baseItemRow.Update();
	}

	private void onValueChangeCallback(syvelin.Eden.SceneGraph.Base sender, EChanger eChanger)
	{
		if (!this.isValid())
		{
			return;
		}
		DatePicker datePicker = sender as DatePicker;
		switch (eChanger)
		{
		// For All, the node's value is copied into the picker and the feedback bar follows the
		// waiting flag.
		case EChanger.All:
			this._datePickerGfx.baseItemRow.isFeedbackBarVisible = sender.isWaitingResponse;
			if (this._datePickerGfx != null)
			{
				this._datePickerGfx.Value = datePicker.value;
			}
			break;
		case EChanger.Model:
			// For Model, the value is dispatched first, then the bar shows whether a response is
			// now awaited.
			this._eve.DispatchNodeValue(sender);
			this._datePickerGfx.baseItemRow.isFeedbackBarVisible = sender.isWaitingResponse;
			break;
		}
		// Unless the node is disabled on its own, the picker's disabled state tracks the waiting
		// flag, so it re-enables once the response clears it. For example, isDisable false and
		// isWaitingResponse true give IsDisable true; when waiting turns false, IsDisable becomes
		// false.
		if (!this._datePickerNode.isDisable)
		{
			this._datePickerGfx.IsDisable = this._datePickerNode.isWaitingResponse;
		}
	}

	private void onChangeEditMode(EEditMode mode)
	{
		// Normal, Info and Recording turn timer mode off. Timer, EditUI, ForceTimer, Favorites and
		// TimerCalendar turn it on. Any other mode leaves it unchanged.
		switch (mode)
		{
		case EEditMode.Normal:
		case EEditMode.Info:
		case EEditMode.Recording:
			if (this._datePickerGfx != null)
			{
				this._datePickerGfx.isTimerMode = false;
			}
			break;
		case EEditMode.Timer:
		case EEditMode.EditUI:
		case EEditMode.ForceTimer:
		case EEditMode.Favorites:
		case EEditMode.TimerCalendar:
			if (this._datePickerGfx != null)
			{
				this._datePickerGfx.isTimerMode = true;
			}
			break;
		default:
			return;
		}
	}

	private bool isValid()
	{
		return this._eve != null && this._datePickerGfx != null && this._datePickerNode != null;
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
		editUIMVController editUIMVController = new editUIMVController(this._datePickerNode, this._datePickerGfx, true);
		editUIMVController.onRemoveClicked = delegate(editUIMVController sender)
		{
			// Removal detaches the node from its parent, then refreshes the scene controller's
			// current node when one was given.
			this._datePickerNode.parent.RemoveChild(this._datePickerNode);
			if (this._msSceneController != null)
			{
				this._msSceneController.RefreshCurrentNode();
			}
		};
	}

	private DatePicker _datePickerNode;

	private syvelin.Eden.IEveClientController _eve;

	private syvelinIGui3dEveRowDatePickerProController _datePickerGfx;

	private msSceneController _msSceneController;
}
