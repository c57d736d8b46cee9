/*
 * Drives a Dynamic scene node's selection list from a JSON value. parseJson reads a "type" and a
 * flat "data" array of id/name pairs and fills the list graphic, once in the constructor and again
 * on each All change of the node. For "formlist" it also looks up a destination Info component by
 * reference. When the user changes the selection, the chosen item's id is written into that
 * component. Model changes on the node or on the destination are dispatched to the eve client. The
 * graphic's timer mode follows the global edit mode, and in EditUI mode a click opens an edit
 * controller that can remove the node.
 */
using syvelin.Unity;
using syvelin.Eden;
using syvelin.Eden.SceneGraph;
using fastJSON;
using System;
using System.Collections.Generic;
using UnityEngine;

public class dynamicMVController : IBaseMVController
{
	public syvelin.Eden.SceneGraph.Dynamic DynamicNode
	{
		get
		{
			return this._dynamicNode;
		}
	}

	public syvelin.Eden.IEveClientController Eve
	{
		get
		{
			return this._eve;
		}
	}

	public syvelinIGui3dEveDynamicProController DynamicGfx
	{
		get
		{
			return this._dynamicGfx;
		}
	}

	public syvelinIGui3dBaseController baseGfx
	{
		get
		{
			return this._dynamicGfx;
		}
	}

	public string referenceID
	{
		get
		{
			if (this._dynamicNode != null)
			{
				return this._dynamicNode.reference;
			}
			return "-1";
		}
	}

	public syvelin.Eden.SceneGraph.Base nodeBase
	{
		get
		{
			return this._dynamicNode;
		}
	}

	public dynamicMVController(syvelin.Eden.SceneGraph.Dynamic dynamicNode, syvelin.Eden.IEveClientController eve, syvelinIGui3dEveDynamicProController dynamicGfx, ResourcesManager m_resources, msSceneController msSceneController = null)
	{
		this._dynamicNode = dynamicNode;
		this._eve = eve;
		this._dynamicGfx = dynamicGfx;
		this._msSceneController = msSceneController;
		this._m_resources = m_resources;
		// Edit mode is applied before subscribing so the graphic starts in the current mode, even
		// when no node or graphic was given.
		this.onChangeEditMode(msUtility.editMode);
		msUtility.onChangeEditMode += this.onChangeEditMode;
		if (this._dynamicNode != null && this._dynamicGfx != null)
		{
			this._dynamicGfx.baseItemRow.boldText = this._dynamicNode.boldText;
			this._dynamicNode.onGuiBehaviourChangeCallback += this.onGuiBehaviourChangeCallback;
			this._dynamicNode.onValueChangeCallback += this.onValueChangeCallback;
			// this._dynamicNode.SetValue("{\"type\":\"formlist\",\"selectedValue\":\"1\",\"destinationComponentID\":\"144\",\"data\":[\"145\",\"Switch 145\",\"146\",\"Switch 146\",\"147\",\"Switch 147\",]}");
			this._dynamicGfx.onSelectionChangedCallback += delegate(syvelinIGui3dEveDynamicProController sender)
			{
				// Selection does nothing until a formlist has set a destination. formList is
				// checked first, and stringList only when the selected index lies beyond formList;
				// an index past both lists is ignored. For example, data ["145","A","146","B"]
				// gives formList ids 145 and 146, so selecting item 1 sets the destination to
				// "146".
				if (this._destinationComponentID != null)
				{
					if (this.formList.Count > sender.selectedItem)
					{
						this._destinationComponentID.SetValue(this.formList[sender.selectedItem].id);
					}
					else if (this.stringList.Count > sender.selectedItem)
					{
						this._destinationComponentID.SetValue(this.stringList[sender.selectedItem].id);
					}
				}
			};
			this._dynamicNode.ComputeGuiBehaviour();
			this._dynamicGfx.onClickComponentCallback += this.onBuildOptions;
			// The initial value is parsed after all handlers are attached; a null or empty value
			// just clears the graphic's items.
			this.parseJson(this._dynamicNode.value);
		}
	}

	public void Destroy()
	{
		msUtility.onChangeEditMode -= this.onChangeEditMode;
		// The destination subscription is made in parseJson, so it is released here as well as on
		// each formlist re-parse.
		if (this._destinationComponentID != null)
		{
			this._destinationComponentID.onValueChangeCallback -= this.onDestinationComponentIDValueChangeCallback;
		}
		if (this._dynamicNode != null)
		{
			this._dynamicNode.onValueChangeCallback -= this.onValueChangeCallback;
			this._dynamicNode.onGuiBehaviourChangeCallback -= this.onGuiBehaviourChangeCallback;
		}
		this._eve = null;
		this._dynamicNode = null;
		this._dynamicGfx = null;
	}

	public void UpdatePresentation()
	{
		if (this._dynamicGfx != null)
		{
			this._dynamicGfx.Update();
		}
	}

	private void onGuiBehaviourChangeCallback(syvelin.Eden.SceneGraph.Base sender)
	{
		this._dynamicGfx.IsHide = sender.isHide;
		this._dynamicGfx.IsDisable = sender.isDisable;
	}

	private void onValueChangeCallback(syvelin.Eden.SceneGraph.Base sender, EChanger eChanger)
	{
		if (!this.isValid())
		{
			return;
		}
		// All re-parses the JSON and rebuilds the list, Model dispatches the value, and any other
		// change is ignored.
		if (eChanger != EChanger.All)
		{
			if (eChanger != EChanger.Model)
			{
				return;
			}
			this._eve.DispatchNodeValue(sender);
		}
		else
		{
			this.parseJson(this._dynamicNode.value);
		}
	}

	private void onDestinationComponentIDValueChangeCallback(syvelin.Eden.SceneGraph.Base sender, EChanger eChanger)
	{
		if (!this.isValid())
		{
			return;
		}
		// Only Model changes on the destination component are sent to the eve client.
		if (eChanger == EChanger.Model)
		{
			this._eve.DispatchNodeValue(sender);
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
			if (this._dynamicGfx != null)
			{
				this._dynamicGfx.isTimerMode = false;
			}
			break;
		case EEditMode.Timer:
		case EEditMode.EditUI:
		case EEditMode.ForceTimer:
		case EEditMode.Favorites:
		case EEditMode.TimerCalendar:
			if (this._dynamicGfx != null)
			{
				this._dynamicGfx.isTimerMode = true;
			}
			break;
		default:
			return;
		}
	}

	private bool isValid()
	{
		return this._dynamicGfx != null && this._eve != null && this._dynamicNode != null;
	}

	private void onBuildOptions()
	{
		EEditMode editMode = msUtility.editMode;
		if (editMode == EEditMode.Normal)
		{
			return;
		}
		if (editMode != EEditMode.EditUI)
		{
			return;
		}
		editUIMVController editUIMVController = new editUIMVController(this._dynamicNode, this._dynamicGfx, true);
		editUIMVController.onRemoveClicked = delegate(editUIMVController sender)
		{
			this._dynamicNode.parent.RemoveChild(this._dynamicNode);
			if (this._msSceneController != null)
			{
				this._msSceneController.RefreshCurrentNode();
			}
		};
	}

	private void parseJson(string value)
	{
		// A null or empty value clears the graphic but leaves both lists as they were.
		if (!string.IsNullOrEmpty(value))
		{
			// Both lists are emptied before parsing, so the selection handler only ever sees items
			// from this value.
			this.stringList.Clear();
			this.formList.Clear();
			// A value that doesn't parse to a Dictionary<string, object> with both "data" and
			// "type" is ignored after the lists are emptied.
			Dictionary<string, object> dictionary = (JSON.Parse(value) as Dictionary<string, object>);
			if (dictionary != null && dictionary.ContainsKey("data") && dictionary.ContainsKey("type"))
			{
				List<object> list = dictionary["data"] as List<object>;
				string type = dictionary["type"] as string;
				// The graphic is cleared once both keys are present, so an unrecognised type
				// leaves it empty.
				this._dynamicGfx.ClearAllItems();
				if (type != "stringlist")
				{
					if (!(type == "formlist"))
					{
						return;
					}
					// Any previous destination is unsubscribed and dropped before a new one is
					// looked up, so at most one destination handler is attached at a time.
					if (this._destinationComponentID != null)
					{
						this._destinationComponentID.onValueChangeCallback -= this.onDestinationComponentIDValueChangeCallback;
						this._destinationComponentID = null;
					}
					this.formList = new List<FormListDataModel>();
					int defaultIndex = 0;
					string destinationReference = "";
					// defaultIndex is read through ToString, so a number or a numeric string both
					// work. If it doesn't parse, TryParse leaves it at 0.
					if (dictionary.ContainsKey("defaultIndex"))
					{
						int.TryParse(dictionary["defaultIndex"].ToString(), out defaultIndex);
					}
					if (dictionary.ContainsKey("destinationComponentID"))
					{
						destinationReference = dictionary["destinationComponentID"].ToString();
						if (!string.IsNullOrEmpty(destinationReference))
						{
							// The reference is resolved within the node's scene. A component that
							// isn't an Info yields null, and no handler is attached.
							this._destinationComponentID = (this._dynamicNode.scene.GetComponentByReference(destinationReference) as Info);
							if (this._destinationComponentID != null)
							{
								this._destinationComponentID.onValueChangeCallback += this.onDestinationComponentIDValueChangeCallback;
							}
						}
					}
					// data is a flat array read two entries at a time: each even position is an id
					// and the next position is its name.
					for (int i = 0; i < list.Count; i += 2)
					{
						FormListDataModel formListDataModel = new FormListDataModel();
						formListDataModel.id = (list[i] as string);
						formListDataModel.name = (list[i + 1] as string);
						this.formList.Add(formListDataModel);
					}
					using (List<FormListDataModel>.Enumerator enumerator = this.formList.GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							FormListDataModel formListDataModel = enumerator.Current;
							// Every item uses the node's first icon for its color, texture and
							// texture transform. No item is added without a resources manager.
							if (this._m_resources != null && this._dynamicNode != null)
							{
								this._dynamicGfx.AddItem(formListDataModel.name, new Color32(this._dynamicNode.icons[0].color.r, this._dynamicNode.icons[0].color.g, this._dynamicNode.icons[0].color.b, this._dynamicNode.icons[0].color.a), this._m_resources.GetTexture2D(this._dynamicNode.icons[0].srcId), msUtility.textureTransform(this._dynamicNode.icons[0].textureTransform.size, this._dynamicNode.icons[0].textureTransform.offset));
							}
						}
					}
					// The default index is applied after the items exist, then the graphic is
					// redrawn.
					this._dynamicGfx.selectedItem = defaultIndex;
					this._dynamicGfx.Update();
					return;
				}
				else
				{
					// A stringlist fills the same way but sets no destination and always selects
					// item 0.
					this.stringList = new List<StringListDataModel>();
					for (int j = 0; j < list.Count; j += 2)
					{
						StringListDataModel stringListDataModel = new StringListDataModel();
						stringListDataModel.id = (list[j] as string);
						stringListDataModel.name = (list[j + 1] as string);
						this.stringList.Add(stringListDataModel);
					}
					using (List<StringListDataModel>.Enumerator enumerator = this.stringList.GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							StringListDataModel stringListDataModel = enumerator.Current;
							if (this._m_resources != null && this._dynamicNode != null)
							{
								this._dynamicGfx.AddItem(stringListDataModel.name, new Color32(this._dynamicNode.icons[0].color.r, this._dynamicNode.icons[0].color.g, this._dynamicNode.icons[0].color.b, this._dynamicNode.icons[0].color.a), this._m_resources.GetTexture2D(this._dynamicNode.icons[0].srcId), msUtility.textureTransform(this._dynamicNode.icons[0].textureTransform.size, this._dynamicNode.icons[0].textureTransform.offset));
							}
						}
					}
					this._dynamicGfx.selectedItem = 0;
					this._dynamicGfx.Update();
				}
				return;
			}
		}
		else
		{
			this._dynamicGfx.ClearAllItems();
		}
	}

	private syvelin.Eden.SceneGraph.Dynamic _dynamicNode;

	private syvelin.Eden.IEveClientController _eve;

	private syvelinIGui3dEveDynamicProController _dynamicGfx;

	private msSceneController _msSceneController;

	private ResourcesManager _m_resources;

	/// <summary>
	/// The Info component named by a formlist's destinationComponentID; it receives the selected
	/// item's id.
	/// </summary>
	private Info _destinationComponentID;

	/// <summary>
	/// Only one of these lists is filled per parse, by the branch matching the value's type.
	/// </summary>
	private List<StringListDataModel> stringList = new List<StringListDataModel>();

	private List<FormListDataModel> formList = new List<FormListDataModel>();
}
