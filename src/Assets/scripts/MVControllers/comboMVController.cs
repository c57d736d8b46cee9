/*
 * Binds a Combo scene-graph node to a drop-down row widget and keeps the two in step. The
 * constructor builds one widget row per enabled option and records which option each row stands
 * for. It then wires the widget's selection back to the node, and the node's value, visibility and
 * timer changes back to the widget. A click on the row opens a different editor depending on the
 * global edit mode. The timer, force-timer and timer-calendar editors trade request and response
 * messages with the scene's logic data tunnel, matched by the node's reference. Destroy has to be
 * called to drop the static edit-mode subscription, the node callbacks and any open timer panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using syvelin.Eden;
using syvelin.Eden.SceneGraph;
using syvelin.Unity;
using System.Globalization;

/// <summary>
/// Controller for one combo row. Its state is the node, the widget, the row-to-option map and at
/// most one open timer panel of each kind.
/// </summary>
public class comboMVController : IBaseMVController
{
	// Controller: Properties, Public
	public syvelin.Eden.SceneGraph.Combo ComboNode { get { return _comboNode; } }
	public syvelin.Eden.IEveClientController Eve { get { return _eve; } }
	public syvelinIGui3dEveRowDropDownProController ComboGfx { get { return _comboGfx; } }
	/// <summary>
	/// Exposes the same widget as ComboGfx, typed as the base row interface.
	/// </summary>
	public syvelinIGui3dBaseController baseGfx { get { return _comboGfx; } }

    private syvelin.Eden.SceneGraph.Combo _comboNode;
    private syvelin.Eden.IEveClientController _eve ;
    private syvelinIGui3dEveRowDropDownProController _comboGfx ;
    private syvelin.Unity.ResourcesManager _m_resources ;
    /// <summary>
    /// Non-null only while the weekly timer panel opened from onBuildOptions is on screen. Its back
    /// callback and Destroy set it back to null.
    /// </summary>
    private syvelinIGui3dEveTimerProController _timerGfx = null;
    /// <summary>
    /// One field serves both the ForceTimer and the TimerCalendar panel, so at most one of the two
    /// is tracked at a time.
    /// </summary>
    private syvelinIGui3dEveForceTimerProController _forceTimerGfx = null;
    /// <summary>
    /// Working copy of the node's week timers that the timer-panel callbacks edit before pushing a
    /// week back with SetTimer. It is rebuilt when the panel opens and on every GUI-side timer
    /// change.
    /// </summary>
    private SceneWeekTimerCollection timers;
    /// <summary>
    /// Optional. The edit-UI remove action and the favorites mode use it only when it is non-null.
    /// </summary>
    private msSceneController _msSceneController;

    /// <summary>
    /// Returns "-1" when there is no node, which is also the case after Destroy.
    /// </summary>
    public string referenceID
    {
        get
        {
            if (_comboNode != null)
                return _comboNode.reference;
            else
                return "-1";
        }
    }

    /// <summary>
    /// Returns the same node as ComboNode, typed as Base. It returns null after Destroy.
    /// </summary>
    public Base nodeBase
    {
        get
        {
            return _comboNode;
        }
    }

    /// <summary>
    /// Maps a visible widget row index to an index into the node's descriptions. Disabled or failed
    /// options get no row. For example, descriptionsEnabled = [true, false, true] gives {0→0, 1→2}.
    /// </summary>
    Dictionary<int, int> dropDownItemsIndexes = new Dictionary<int, int>();
    /// <summary>
    /// isInListView switches to a separate set of text/icon rules when the rows are built.
    /// msSceneController may be null, which disables the remove-refresh and favorites features.
    /// </summary>
    public comboMVController(syvelin.Eden.SceneGraph.Combo comboNode, syvelin.Eden.IEveClientController eve, syvelinIGui3dEveRowDropDownProController comboGfx, syvelin.Unity.ResourcesManager m_resources, msSceneController msSceneController = null, bool isInListView = false)
    {
        this.dropDownItemsIndexes = new Dictionary<int, int>();
        this._comboNode = comboNode;
        this._eve = eve;
        this._comboGfx = comboGfx;
        this._m_resources = m_resources;
        this._msSceneController = msSceneController;

        // Applies the current edit mode before subscribing, so the widget starts in the right
        // state. The static subscription keeps this object reachable until Destroy removes it.
        onChangeEditMode(msUtility.editMode);
        msUtility.onChangeEditMode += onChangeEditMode;

        // Without both a node and a widget nothing is built and no node or widget handlers are
        // attached. Only the edit-mode subscription above stays active.
        if ((this._comboNode != null) && (this._comboGfx != null))
        {
            this._comboGfx.baseItemRow.boldText = this._comboNode.boldText;
            this._comboNode.onGuiBehaviourChangeCallback += onGuiBehaviourChangeCallback;
            this._comboNode.onValueChangeCallback += onValueChangeCallback;
            this._comboGfx.baseItemRow.isTimed = this._comboNode.isTimed;
            this._comboGfx.isReadOnly = this._comboNode.onlyView;
            this._comboGfx.isFeedbackBarVisible = this._comboNode.isWaitingResponse;

            // c counts rows actually added to the widget, while b walks every option of the node,
            // so c can lag behind b.
            int c = 0;
            for (int b = 0; b < comboNode.descriptions.Count; b++)
            {
                // Disabled options get neither a widget row nor a map entry. This is why row
                // indexes and option indexes can differ.
                if (comboNode.descriptionsEnabled[b] == false)
                {
                    continue;
                }
                
                // The map entry is added before the widget work so the catch block can undo it.
                // Because c only advances on success, the key is never a duplicate.
                dropDownItemsIndexes.Add(c, b);

                // Texture lookup, icon access and AddItem all sit inside the try. Any exception
                // drops just this option and the loop goes on.
                try
                {
                    Texture2D icon = _m_resources.GetTexture2D(comboNode.icons[b].srcId);
                    Color32 iconColor;

                    // The icon's own color is used only when enableColors is set. Otherwise the
                    // icon is tinted white, which leaves it unchanged.
                    if (_comboNode.icons[b].enableColors)
                        iconColor = new Color32(comboNode.icons[b].color.r, comboNode.icons[b].color.g, comboNode.icons[b].color.b, comboNode.icons[b].color.a);
                    else
                        iconColor = Color.white;

                    // Outside list view, map-style scenes hide the drop-down arrow. Map style with
                    // a view mode other than ClassicWithText or TextOnly shows the icon with an
                    // empty label. The other cases pass the description with the icon.
                    if (!isInListView)
                    {
                        // ClassicWithText in a map-style scene keeps the arrow, unlike the next
                        // two map-style branches.
                        if (_comboNode.scene.isGuiMapStyle && _comboNode.viewMode == EComponentGuiViewMode.ClassicWithText)
                        {
                            
                                _comboGfx.AddItem(comboNode.descriptions[b], iconColor, icon,
                            msUtility.textureTransform(comboNode.icons[b].textureTransform.size, comboNode.icons[b].textureTransform.offset));
                        }
                        else if (_comboNode.scene.isGuiMapStyle && _comboNode.viewMode != EComponentGuiViewMode.TextOnly)
                        {
                            _comboGfx.DisableDropDownArrow(true);
                            _comboGfx.AddItem("", iconColor, icon,
                            msUtility.textureTransform(comboNode.icons[b].textureTransform.size, comboNode.icons[b].textureTransform.offset));

                        }
                        else if (_comboNode.scene.isGuiMapStyle && _comboNode.viewMode == EComponentGuiViewMode.TextOnly)
                        {
                            _comboGfx.DisableDropDownArrow(true);
                            _comboGfx.AddItem(comboNode.descriptions[b], iconColor, icon,
                            msUtility.textureTransform(comboNode.icons[b].textureTransform.size, comboNode.icons[b].textureTransform.offset));
                        }
                        else
                        {
                            _comboGfx.AddItem(comboNode.descriptions[b], iconColor, icon,
                            msUtility.textureTransform(comboNode.icons[b].textureTransform.size, comboNode.icons[b].textureTransform.offset));
                        }
                    }
                    else
                    {
                        // Inside list view the arrow is always enabled. Here TextOnly is the case
                        // that gets an empty label, the reverse of the map-style branch above.
                        if (_comboNode.viewMode == EComponentGuiViewMode.TextOnly)
                        {
                            _comboGfx.DisableDropDownArrow(false);
                            _comboGfx.AddItem("", iconColor, icon,
                                msUtility.textureTransform(comboNode.icons[b].textureTransform.size, comboNode.icons[b].textureTransform.offset));
                        }
                        else
                        {
                            _comboGfx.DisableDropDownArrow(false);
                            _comboGfx.AddItem(comboNode.descriptions[b], iconColor, icon,
                            msUtility.textureTransform(comboNode.icons[b].textureTransform.size, comboNode.icons[b].textureTransform.offset));
                        }
                    }
                }
                catch (Exception e)
                {
                    // Logs the message and removes the entry for row c. c is not incremented, so
                    // the next enabled option reuses the same row index.
                    syvelin.Console.WriteLine(e.Message);
                    dropDownItemsIndexes.Remove(c);
                    continue;
                }
                c++;
            }
            // Selects the row whose option equals the node value. When no row matches,
            // FirstOrDefault returns a default pair whose Key is 0, so the first row is selected.
            // Example: enabled [T, F, T] and value 2 selects row 1.
            this._comboGfx.selectedItem = this.dropDownItemsIndexes.FirstOrDefault(x => x.Value == comboNode.value).Key;


            // isOnlyText follows the node's view mode regardless of the map or list-view branches
            // above.
            if (_comboNode.viewMode == EComponentGuiViewMode.TextOnly)
            {
                this._comboGfx.isOnlyText = true;
            }
            else
            {
                this._comboGfx.isOnlyText = false;
            }


            // Renders the rows and selection before the selection handler is attached.
            this._comboGfx.Update();
            // Turns the chosen row back into an option index through the map and stores it on the
            // node as a byte. A row with no map entry is ignored.
            this._comboGfx.onSelectionChangedCallback += delegate (syvelinIGui3dEveRowDropDownProController sender )
            {
                int value;
                if (dropDownItemsIndexes.TryGetValue(sender.selectedItem , out value))
                {
                    Debug.Log(String.Format("onSelectionChangedCallback --> {0}", value));
                    _comboNode.SetValue((byte)value);
                }
            };
            // A click on the row opens an editor chosen by the global edit mode at the moment of
            // the click.
            this._comboGfx.onClickComponentCallback += onBuildOptions;

            // Keeps the timed flag and an open timer panel in step with the node's timers.
            this._comboNode.onTimerChangeCallback += onTimerChange;

            // Runs last, after every node handler above is attached.
            this._comboNode.ComputeGuiBehaviour();
        }
    }

    // R: Public Methods

    public void Destroy()
    {   
        // Removed first, because the static event would otherwise keep calling into a controller
        // whose fields are about to be cleared.
        msUtility.onChangeEditMode -= onChangeEditMode;
        // Detaches the three node handlers that the constructor attached when a widget was
        // present.
        if (_comboNode != null)
        {
            _comboNode.onValueChangeCallback -= onValueChangeCallback;
            _comboNode.onGuiBehaviourChangeCallback -= onGuiBehaviourChangeCallback;
            _comboNode.onTimerChangeCallback -= onTimerChange;
        }

        // An open weekly timer panel has its calendar-days handler detached and its GameObject
        // destroyed. This uses _comboNode.scene, so it must run before _comboNode is cleared
        // below.
        if (_timerGfx != null)
        {
            _comboNode.scene.logicDataTunnel.onValueChangeCallback -= onCalendarDaysLogicDataMessage;
            GameObject.Destroy(_timerGfx.item.gameObject);
            _timerGfx = null;
        }

        // Both tunnel handlers are removed because _forceTimerGfx may belong to either the
        // ForceTimer or the TimerCalendar panel. Removing a delegate that was never added has no
        // effect.
        if (_forceTimerGfx != null)
        {
            _comboNode.scene.logicDataTunnel.onValueChangeCallback -= onForceTimerLogicDataMessage;
            _comboNode.scene.logicDataTunnel.onValueChangeCallback -= onTimerCalendarLogicDataMessage;

            GameObject.Destroy(_forceTimerGfx.item.gameObject);
            _forceTimerGfx = null;
        }

        // Clearing these makes isValid false, so late value callbacks return early, and
        // referenceID reports "-1".
        this._eve = null;
        this._comboNode = null;
        this._comboGfx = null;
    }

    /// <summary>
    /// Safe to call after Destroy. It does nothing once the widget reference has been cleared.
    /// </summary>
    public void UpdatePresentation()
    {
        if (_comboGfx != null)
        {
            _comboGfx.Update();
        }
    }

    // R: Private Methods

    private void onGuiBehaviourChangeCallback(Base sender)
    {
        // Mirrors the node's hide and disable flags onto the widget. Both come from the sender
        // rather than the stored node.
        _comboGfx.IsHide = sender.isHide;
        _comboGfx.IsDisable = sender.isDisable;
    }

    private void onValueChangeCallback(Base sender, EChanger eChanger)
    {
        // Ignores changes that arrive after Destroy or when the controller was built without a
        // widget.
        if (!isValid())
            return;

        // If the sender is not a Combo, combo is null. In the GUI case that throws inside the try,
        // and the catch then shows the feedback bar.
        Combo combo = sender as Combo;

        switch (eChanger)
        {
            // Re-selects the row for the new value with the same lookup as the constructor, so an
            // unknown value falls back to row 0. The feedback bar follows the node's waiting flag.
            case EChanger.GUI:
                try
                {
                    this._comboGfx.selectedItem = this.dropDownItemsIndexes.FirstOrDefault(x => x.Value == combo.value).Key;
                    this._comboGfx.isFeedbackBarVisible = combo.isWaitingResponse;
                    this._comboGfx.Update();
                }
                catch
                {
                    // Any failure while refreshing leaves the feedback bar showing.
                    this._comboGfx.isFeedbackBarVisible = true;
                }
                break;
            // Sends the node through _eve and shows the feedback bar. EChanger values other than
            // GUI and Model are ignored.
            case EChanger.Model:
                this._eve.DispatchNodeValue(sender);
                this._comboGfx.isFeedbackBarVisible = true;
                break;
        }
    }

    /// <summary>
    /// Reads the edit mode at click time. Modes without a case, such as Normal or Info, open
    /// nothing.
    /// </summary>
    private void onBuildOptions()
    {
        EEditMode mode = msUtility.editMode;
        switch (mode)
        {
            case EEditMode.Timer:                
                {
                    // Snapshot of the node's week timers that every panel callback below edits.
                    timers = new SceneWeekTimerCollection(_comboNode.GetTimers());

                    // The panel's name is built from the row label. It fills the app screen and is
                    // set to z = -1.
                    _timerGfx = msFactory.CreateTimer("_timer_" + _comboGfx.baseItemRow.label);
                    _timerGfx.item.size = new Vector3(msScreen.AppWidth, msScreen.AppHeight);
                    _timerGfx.item.AlignToScreen(msScreen.AlignmentMode);
                    _timerGfx.item.transform.localPosition = new Vector3(_timerGfx.item.transform.localPosition.x, _timerGfx.item.transform.localPosition.y, -1);

                    // Re-fits the panel whenever the screen changes, with the same steps used at
                    // creation.
                    _timerGfx.item.onScreenChangedCallback += delegate (float w, float h) {
                        _timerGfx.item.size = new Vector3(msScreen.AppWidth, msScreen.AppHeight);
                        _timerGfx.item.AlignToScreen(msScreen.AlignmentMode);
                        _timerGfx.item.transform.localPosition = new Vector3(_timerGfx.item.transform.localPosition.x, _timerGfx.item.transform.localPosition.y, -1);
                    };
                    // Keeps the panel's layer and transparency in step with the events the panel
                    // item raises.
                    _timerGfx.item.onLayerChangedCallback += delegate (GameObject Obj, int previousLayer) {
                        _timerGfx.item.layer = Obj.layer;
                    };
                    _timerGfx.item.onTransparencyCallback += delegate (float transparency) {
                        _timerGfx.item.transparency = transparency;
                    };

                    // Starts on the same layer as the combo row.
                    _timerGfx.item.layer = _comboGfx.item.layer;
                    _timerGfx.label = _comboGfx.baseItemRow.label;
                    _timerGfx.useModeInEvents = msUtility.isSunriseSunsetPresent;

                    // Adds one entry per week timer name. The entry at index 0 is then selected,
                    // which matches GetTimerWeekByIndex(0) in the handlers.
                    foreach (string item in _comboNode.GetTimers().GetAllTimersWeekNames())
                    {
                        _timerGfx.AddTimer(item);
                    }
                    _timerGfx.currentTimer = 0;

                    // Fills the panel with the events of the current week timer whose day mask
                    // matches the selected days. Each event gets a cloned drop-down preset to its
                    // stored value.
                    syvelinGui3dEveTimerProControllerEvent onSelectionChangeCallbackHandle = delegate(syvelinIGui3dEveTimerProController sender) {
                        // A currentTimer of -1 means no week timer is selected, so every handler
                        // below does nothing in that case.
                        if (sender.currentTimer > -1)
                        {
                            SceneWeekTimer timerWeek = timers.GetTimerWeekByIndex(sender.currentTimer);
                            if (timerWeek != null)
                            {
                                List<SceneWeekTimer.Event> events = timerWeek.GetEventsByDaysMask((byte)sender.currentDayMask);
                                for (int i = 0; i < events.Count; i++)
                                {
                                    SceneWeekTimer.Event t = events[i];
                                    // The last argument is true exactly when bit 0x80 is clear.
                                    // The other handlers set 0x80 for events that are not
                                    // disabled, so it is the enabled bit.
                                    syvelinIGui3dEveEventSummaryProController summary = sender.AddEvent(t.daysMask, t.hour, t.minutes, t.mode, ((t.daysMask & 0x80) == 0x80) ? false : true);
                                    // Links the summary row to its event so the remove, edit,
                                    // value, state and mode handlers can find it again.
                                    sender.SetEventUserData(summary, t);

                                    // The event value is stored as a decimal string of the option
                                    // index. A non-numeric or out-of-range string makes Byte.Parse
                                    // throw.
                                    byte option = Byte.Parse(t.value);
                                    // CloneComponent adds every description, including disabled
                                    // ones, so its row indexes equal option indexes. The parsed
                                    // value can therefore be used as the selection directly.
                                    syvelinIGui3dEveRowDropDownProController opt = CloneComponent();
                                    opt.selectedItem = option;
                                    opt.Update();

                                    summary.AddComponent(opt);
                                    summary.Update();
                                }
                            }
                        }
                    };
                    // The same handler fills the list when a day is picked and when the panel asks
                    // for a rebuild.
                    _timerGfx.onDayCallback += onSelectionChangeCallbackHandle;
                    _timerGfx.onDayRebuildCallback += onSelectionChangeCallbackHandle;

                    // Creates a model event for a summary the user just added. Its day mask gets
                    // 0x80 unless the summary is disabled, so Mon+Wed (0x05) enabled becomes 0x85.
                    _timerGfx.onCreateEventSummary += delegate (syvelinIGui3dEveTimerProController sender, syvelinIGui3dEveEventSummaryProController summary) {
                        if (sender.currentTimer > -1)
                        {
                            byte days = (byte)summary.maskDays;
                            days |= (summary.disable) ? (byte)0 : (byte)0x80;
                            SceneWeekTimer timerWeek = timers.GetTimerWeekByIndex(sender.currentTimer);
                            if (timerWeek != null)
                            {
                                // New events start with value "0", so the first option, and are
                                // linked back to the summary. The whole week timer is then pushed
                                // to the node with SetTimer.
                                SceneWeekTimer.Event evt = timerWeek.AddEvent(summary.hours, summary.minutes, 0x00, days, summary.mode, "0");
                                sender.SetEventUserData(summary, evt);
                                _comboNode.SetTimer(timerWeek);
                            }
                        }
                    };
                    // Removal goes through the event linked to the summary. A summary with no
                    // linked event is ignored and nothing is pushed.
                    _timerGfx.onEventRemoveCallback += delegate (syvelinIGui3dEveTimerProController sender, syvelinIGui3dEveEventSummaryProController summary) {
                        if (sender.currentTimer > -1)
                        {
                            SceneWeekTimer timerWeek = timers.GetTimerWeekByIndex(sender.currentTimer);
                            if (timerWeek != null)
                            {
                                SceneWeekTimer.Event evt = (SceneWeekTimer.Event)sender.GetEventUserData(summary);
                                if (evt != null)
                                {
                                    timerWeek.RemoveEvent(evt);
                                    _comboNode.SetTimer(timerWeek);
                                }
                            }
                        }
                    };
                    // Events are replaced rather than changed. The old event is removed and a new
                    // one is added with the editor's time and days and the old value, and the
                    // summary is re-linked to the new event.
                    _timerGfx.onEventEditCallback += delegate (syvelinIGui3dEveTimerProController sender, syvelinIGui3dEventProController edit, syvelinIGui3dEveEventSummaryProController summary) {
                        if (sender.currentTimer > -1)
                        {
                            // Re-applies the enabled bit from the summary's disable flag. Edited
                            // days 0x03 become 0x83 when enabled and stay 0x03 when disabled.
                            int days = edit.maskDays;
                            if (summary.disable)
                            {
                                days &= ~(0x80);
                            }
                            else
                            {
                                days |= 0x80;
                            }

                            SceneWeekTimer timerWeek = timers.GetTimerWeekByIndex(sender.currentTimer);
                            if (timerWeek != null)
                            {
                                SceneWeekTimer.Event evt = (SceneWeekTimer.Event)sender.GetEventUserData(summary);
                                if (evt != null)
                                {
                                    string v = evt.value;
                                    timerWeek.RemoveEvent(evt);
                                    SceneWeekTimer.Event n = timerWeek.AddEvent(edit.hours, edit.minutes, 0x00, (byte)days, summary.mode, v);
                                    sender.SetEventUserData(summary, n);
                                    _comboNode.SetTimer(timerWeek);
                                }
                            }
                        }
                    };
                    // Keeps the event's time and stored day mask, including its enabled bit, and
                    // takes only the new value from the summary.
                    _timerGfx.onEventEditValueCallback += delegate (syvelinIGui3dEveTimerProController sender, syvelinIGui3dEveEventSummaryProController summary) {
                        if (sender.currentTimer > -1)
                        {
                            SceneWeekTimer timerWeek = timers.GetTimerWeekByIndex(sender.currentTimer);
                            if (timerWeek != null)
                            {
                                SceneWeekTimer.Event evt = (SceneWeekTimer.Event)sender.GetEventUserData(summary);
                                if (evt != null)
                                {
                                    byte h = evt.hour;
                                    byte m = evt.minutes;
                                    byte d = evt.daysMask;
                                    timerWeek.RemoveEvent(evt);
                                    SceneWeekTimer.Event n = timerWeek.AddEvent(h, m, 0x00, d, summary.mode, summary.GetValue());
                                    sender.SetEventUserData(summary, n);
                                    _comboNode.SetTimer(timerWeek);
                                }
                            }
                        }
                    };
                    // Handles the summary being enabled or disabled. Time and days come from the
                    // summary, the enabled bit is recomputed, and the stored value is kept.
                    _timerGfx.onEventStateCallback += delegate (syvelinIGui3dEveTimerProController sender, syvelinIGui3dEveEventSummaryProController summary) {
                        if (sender.currentTimer > -1)
                        {
                            int days = summary.maskDays;
                            if (summary.disable)
                            {
                                days &= ~(0x80);
                            }
                            else
                            {
                                days |= 0x80;
                            }

                            SceneWeekTimer timerWeek = timers.GetTimerWeekByIndex(sender.currentTimer);
                            if (timerWeek != null)
                            {
                                SceneWeekTimer.Event evt = (SceneWeekTimer.Event)sender.GetEventUserData(summary);
                                if (evt != null)
                                {
                                    string v = evt.value;
                                    timerWeek.RemoveEvent(evt);
                                    SceneWeekTimer.Event n = timerWeek.AddEvent(summary.hours, summary.minutes, 0x00, (byte)days, summary.mode, v);
                                    sender.SetEventUserData(summary, n);
                                    _comboNode.SetTimer(timerWeek);
                                }
                            }
                        }
                    };
                    // Same replacement as the state handler, triggered by a mode change.
                    // summary.mode carries the new mode into the re-added event.
                    _timerGfx.onEventModeCallback += delegate (syvelinIGui3dEveTimerProController sender, syvelinIGui3dEveEventSummaryProController summary) {
                        if (sender.currentTimer > -1)
                        {
                            int days = summary.maskDays;
                            if (summary.disable)
                            {
                                days &= ~(0x80);
                            }
                            else
                            {
                                days |= 0x80;
                            }

                            SceneWeekTimer timerWeek = timers.GetTimerWeekByIndex(sender.currentTimer);
                            if (timerWeek != null)
                            {
                                SceneWeekTimer.Event evt = (SceneWeekTimer.Event)sender.GetEventUserData(summary);
                                if (evt != null)
                                {
                                    string v = evt.value;
                                    timerWeek.RemoveEvent(evt);
                                    SceneWeekTimer.Event n = timerWeek.AddEvent(summary.hours, summary.minutes, 0x00, (byte)days, summary.mode, v);
                                    sender.SetEventUserData(summary, n);
                                    _comboNode.SetTimer(timerWeek);
                                }
                            }
                        }
                    };
                    // Assigned with = so it replaces any earlier back handler. It detaches the
                    // calendar-days listener and destroys the panel, and the null lets Destroy
                    // skip it.
                    _timerGfx.onBackCallback = delegate (syvelinIGui3dEveTimerProController sender) {
                        _comboNode.scene.logicDataTunnel.onValueChangeCallback -= onCalendarDaysLogicDataMessage;
                        GameObject.Destroy(_timerGfx.item.gameObject);
                        _timerGfx = null;
                    };
                    // Sends the calendar's selected dates as a JSON array of invariant-culture
                    // date strings. Two dates give ["d1","d2"] after the trailing comma is cut,
                    // and no dates give "[]".
                    _timerGfx.onCalendarDaysChangeCallback += delegate (syvelinIGui3dEveTimerProController sender) {
                        System.DateTime[] selectedDays = sender.selectedDateInCalendar;

                        String selectedDaysJson = "[";
                        foreach (DateTime day in selectedDays)
                        {
                            selectedDaysJson += "\"" + day.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\",";
                        }
                        if (selectedDays != null && selectedDays.Length > 0)
                            selectedDaysJson = selectedDaysJson.Substring(0, selectedDaysJson.Length - 1);
                        selectedDaysJson += "]";

                        Dictionary<string, string> dataParameters = new Dictionary<string, string>();
                        dataParameters.Add("days_set", selectedDaysJson);
                        // Timer-plugin request addressed with this instance's ID and the node
                        // reference, carrying the "days_set" parameter.
                        LogicDataTunnelProtocol requestForTimerDays = new LogicDataTunnelProtocol(
                            ELogicDataTunnelPluginType.Timer,
                            ELogicDataTunnelCommandType.Request,
                            msUtility.InstanceID(), LogicDataTunnelProtocol.EVELogicID, _comboNode.reference, dataParameters);

                        msUtility.logicDataTunnelManager().SendMessage(requestForTimerDays);
                    };


                    // Separate single-event editor handed to the timer panel. Its back and delete
                    // handlers only hide it.
                    syvelinIGui3dEventProController oEventGfx = syvelin.Unity.Gui.System.CreateEvent();
                    oEventGfx.onBackCallback += delegate(syvelinIGui3dEventProController senders) {
                        int days = senders.maskDays;
                        string daysStr = "";
                        // Bits 0x01 to 0x40 are tested in MO to SU order. Bit 0x80 is the enabled
                        // flag and is not a day.
                        if ((days & 0x01) == 0x01)
                        {
                            daysStr += "MO ";
                        }
                        if ((days & 0x02) == 0x02)
                        {
                            daysStr += "TU ";
                        }
                        if ((days & 0x04) == 0x04)
                        {
                            daysStr += "WE ";
                        }
                        if ((days & 0x08) == 0x08)
                        {
                            daysStr += "TH ";
                        }
                        if ((days & 0x10) == 0x10)
                        {
                            daysStr += "FR ";
                        }
                        if ((days & 0x20) == 0x20)
                        {
                            daysStr += "SA ";
                        }
                        if ((days & 0x40) == 0x40)
                        {
                            daysStr += "SU ";
                        }
                        
                         
                        oEventGfx.item.Show(false, true, 0.0f, true);
                    };
                    oEventGfx.onDeleteCallback += delegate(syvelinIGui3dEventProController senders) {
                        
                        oEventGfx.item.Show(false, true, 0.0f, true);
                    };

                    oEventGfx.item.size = new Vector3(msScreen.AppWidth, msScreen.AppHeight);
                    oEventGfx.item.AlignToScreen(msScreen.AlignmentMode);
                    // Sits 0.1 below the timer panel's z, so it is placed relative to that panel.
                    // This depends on _timerGfx being created first, and the value is recomputed
                    // on screen changes.
                    oEventGfx.item.transform.localPosition = new Vector3(oEventGfx.item.transform.localPosition.x, oEventGfx.item.transform.localPosition.y, _timerGfx.item.transform.localPosition.z - 0.1f) ;

                    oEventGfx.item.onScreenChangedCallback = delegate (float w, float h) {
                        oEventGfx.item.size = new Vector3(msScreen.AppWidth, msScreen.AppHeight);
                        oEventGfx.item.AlignToScreen(msScreen.AlignmentMode);
                        oEventGfx.item.transform.localPosition = new Vector3(oEventGfx.item.transform.localPosition.x, oEventGfx.item.transform.localPosition.y, _timerGfx.item.transform.localPosition.z - 0.1f);
                        
                    };
                    // Starts hidden. The timer panel receives it through SetEventController.
                    oEventGfx.item.isActive = false;
                    _timerGfx.SetEventController(oEventGfx);
                    oEventGfx.Update();

                    // Selects today, clears all event rows and dispatches. This runs after every
                    // handler above is attached.
                    _timerGfx.SelectToday();
                    _timerGfx.RemoveAllEvents();
                    _timerGfx.DispatchEvents();

                    _timerGfx.Update();
                    
                    // The listener is attached before the "days_get" request is sent, so the reply
                    // can reach onCalendarDaysLogicDataMessage.
                    _comboNode.scene.logicDataTunnel.onValueChangeCallback += this.onCalendarDaysLogicDataMessage;

                    Dictionary<string, string> dataParameters_ = new Dictionary<string, string>();
                    dataParameters_.Add("days_get", "");                    
                    LogicDataTunnelProtocol requestForTimerDays_ = new LogicDataTunnelProtocol(
                        ELogicDataTunnelPluginType.Timer,
                        ELogicDataTunnelCommandType.Request,
                        msUtility.InstanceID(), LogicDataTunnelProtocol.EVELogicID, _comboNode.reference, dataParameters_);
                    
                    msUtility.logicDataTunnelManager().SendMessage(requestForTimerDays_);
                }
                break;
            case EEditMode.EditUI:
                {
                    // The editor object is not stored. Its remove action detaches the node from
                    // its parent and refreshes the scene controller when there is one.
                    editUIMVController editorController = new editUIMVController(_comboNode, _comboGfx, true);
                    editorController.onRemoveClicked = delegate (editUIMVController sender)
                    {
                        _comboNode.parent.RemoveChild(_comboNode);
                        if (_msSceneController != null)
                        {
                            _msSceneController.RefreshCurrentNode();
                        }
                    };
                }
                break;
            // Adds the node to the current favorites node and shows the confirm bar. Without a
            // scene controller nothing happens.
            case EEditMode.Favorites:
                {
                    if (_msSceneController != null)
                    {
                        _msSceneController.AddFavoriteToCurrentNode(_comboNode);
                        this._comboGfx.baseItemRow.isConfirmActionBarVisible = true;
                    }
                }
                break;
            case EEditMode.ForceTimer:
                {
                    // Full-screen panel set to z = -1 and held in the shared _forceTimerGfx field.
                    // Its setup mirrors the weekly timer panel.
                    _forceTimerGfx = msFactory.CreateForceTimer("_forceTimer");
                    _forceTimerGfx.item.size = new Vector3(msScreen.AppWidth, msScreen.AppHeight);
                    _forceTimerGfx.item.AlignToScreen(msScreen.AlignmentMode);
                    _forceTimerGfx.item.transform.localPosition = new Vector3(_forceTimerGfx.item.transform.localPosition.x, _forceTimerGfx.item.transform.localPosition.y, -1);

                    _forceTimerGfx.item.onScreenChangedCallback += delegate (float w, float h) {
                        _forceTimerGfx.item.size = new Vector3(msScreen.AppWidth, msScreen.AppHeight);
                        _forceTimerGfx.item.AlignToScreen(msScreen.AlignmentMode);
                        _forceTimerGfx.item.transform.localPosition = new Vector3(_forceTimerGfx.item.transform.localPosition.x, _forceTimerGfx.item.transform.localPosition.y, -1);
                    };
                    _forceTimerGfx.item.onLayerChangedCallback += delegate (GameObject Obj, int previousLayer) {
                        _forceTimerGfx.item.layer = Obj.layer;
                    };
                    _forceTimerGfx.item.onTransparencyCallback += delegate (float transparency) {
                        _forceTimerGfx.item.transparency = transparency;
                    };

                    _forceTimerGfx.item.layer = _comboGfx.item.layer;
                    _forceTimerGfx.label = _comboGfx.baseItemRow.label;

                    // Closing the panel saves it. Every row is stamped with the node reference and
                    // serialized, and the JSON is sent as a ForceTimer "set" request. The panel is
                    // then destroyed and its response listener detached.
                    _forceTimerGfx.onBackCallback = delegate (syvelinIGui3dEveForceTimerProController sender) {
                        List<ForceTimerModel> ftmList = sender.GetData();
                        foreach (ForceTimerModel ftm in ftmList)
                        {
                            ftm.ComponentID = _comboNode.reference;
                        }
                        string ftmJSON = ForceTimerModel.ToJSON(ftmList);

                        Dictionary<string, string> dataParameters = new Dictionary<string, string>();
                        dataParameters.Add("set", ftmJSON);
                        LogicDataTunnelProtocol requestForForceTimer = new LogicDataTunnelProtocol(
                            ELogicDataTunnelPluginType.ForceTimer,
                            ELogicDataTunnelCommandType.Request,
                            msUtility.InstanceID(), LogicDataTunnelProtocol.EVELogicID, _comboNode.reference, dataParameters);

                        msUtility.logicDataTunnelManager().SendMessage(requestForForceTimer);

                        GameObject.Destroy(_forceTimerGfx.item.gameObject);
                        _forceTimerGfx = null;
                        _comboNode.scene.logicDataTunnel.onValueChangeCallback -= this.onForceTimerLogicDataMessage;
                    };
                    // Adds a start/end-date row whose cloned drop-down starts at the node's
                    // current value.
                    _forceTimerGfx.onAddCallback = delegate (syvelinIGui3dEveForceTimerProController sender) {
                        syvelinIGui3dEveRowForceTimerProController ftrGfx = _forceTimerGfx.addEvent(EForceTimerRowStyle.StartEndDate);
                        syvelinIGui3dEveRowDropDownProController dropDown = CloneComponent();
                        dropDown.selectedItem = this._comboNode.value;
                        ftrGfx.AddComponent(dropDown);
                        ftrGfx.Update();
                    };

                    // The listener is attached before the "get" request, and
                    // onForceTimerLogicDataMessage rebuilds the rows from the reply.
                    _comboNode.scene.logicDataTunnel.onValueChangeCallback += this.onForceTimerLogicDataMessage;

                    Dictionary<string, string> dataParameters = new Dictionary<string, string>();
                    dataParameters.Add("get", "");
                    LogicDataTunnelProtocol requestForceTimerLogicDataMessage = new LogicDataTunnelProtocol(
                        ELogicDataTunnelPluginType.ForceTimer,
                        ELogicDataTunnelCommandType.Request,
                        msUtility.InstanceID(), LogicDataTunnelProtocol.EVELogicID, _comboNode.reference, dataParameters);

                    msUtility.logicDataTunnelManager().SendMessage(requestForceTimerLogicDataMessage);
                }
                break;
            // Same flow as ForceTimer, but the requests use the TimerCalendar plugin and rows use
            // the StartDate style.
            case EEditMode.TimerCalendar:
                {
                    _forceTimerGfx = msFactory.CreateForceTimer("_timerCalendar");
                    _forceTimerGfx.item.size = new Vector3(msScreen.AppWidth, msScreen.AppHeight);
                    _forceTimerGfx.item.AlignToScreen(msScreen.AlignmentMode);
                    _forceTimerGfx.item.transform.localPosition = new Vector3(_forceTimerGfx.item.transform.localPosition.x, _forceTimerGfx.item.transform.localPosition.y, -1);

                    _forceTimerGfx.item.onScreenChangedCallback += delegate (float w, float h) {
                        _forceTimerGfx.item.size = new Vector3(msScreen.AppWidth, msScreen.AppHeight);
                        _forceTimerGfx.item.AlignToScreen(msScreen.AlignmentMode);
                        _forceTimerGfx.item.transform.localPosition = new Vector3(_forceTimerGfx.item.transform.localPosition.x, _forceTimerGfx.item.transform.localPosition.y, -1);
                    };
                    _forceTimerGfx.item.onLayerChangedCallback += delegate (GameObject Obj, int previousLayer) {
                        _forceTimerGfx.item.layer = Obj.layer;
                    };
                    _forceTimerGfx.item.onTransparencyCallback += delegate (float transparency) {
                        _forceTimerGfx.item.transparency = transparency;
                    };

                    _forceTimerGfx.item.layer = _comboGfx.item.layer;
                    _forceTimerGfx.label = _comboGfx.baseItemRow.label;

                    _forceTimerGfx.onBackCallback = delegate (syvelinIGui3dEveForceTimerProController sender) {
                        List<ForceTimerModel> ftmList = sender.GetData();
                        foreach (ForceTimerModel ftm in ftmList)
                        {
                            ftm.ComponentID = _comboNode.reference;
                        }
                        string ftmJSON = ForceTimerModel.ToJSON(ftmList);

                        Dictionary<string, string> dataParameters = new Dictionary<string, string>();
                        dataParameters.Add("set", ftmJSON);
                        LogicDataTunnelProtocol requestForTimerCalendar = new LogicDataTunnelProtocol(
                            ELogicDataTunnelPluginType.TimerCalendar,
                            ELogicDataTunnelCommandType.Request,
                            msUtility.InstanceID(), LogicDataTunnelProtocol.EVELogicID, _comboNode.reference, dataParameters);

                        msUtility.logicDataTunnelManager().SendMessage(requestForTimerCalendar);

                        GameObject.Destroy(_forceTimerGfx.item.gameObject);
                        _forceTimerGfx = null;
                        _comboNode.scene.logicDataTunnel.onValueChangeCallback -= this.onTimerCalendarLogicDataMessage;
                    };
                    // New rows use StartDate style. The reply handler creates rows as StartEndDate
                    // and then switches uiStyle to StartDate.
                    _forceTimerGfx.onAddCallback = delegate (syvelinIGui3dEveForceTimerProController sender) {
                        syvelinIGui3dEveRowForceTimerProController ftrGfx = _forceTimerGfx.addEvent(EForceTimerRowStyle.StartDate);
                        syvelinIGui3dEveRowDropDownProController dropDown = CloneComponent();
                        dropDown.selectedItem = this._comboNode.value;
                        ftrGfx.AddComponent(dropDown);
                        ftrGfx.Update();
                    };

                    _comboNode.scene.logicDataTunnel.onValueChangeCallback += this.onTimerCalendarLogicDataMessage;

                    Dictionary<string, string> dataParameters = new Dictionary<string, string>();
                    dataParameters.Add("get", "");
                    LogicDataTunnelProtocol requestTimerCalendarLogicDataMessage = new LogicDataTunnelProtocol(
                        ELogicDataTunnelPluginType.TimerCalendar,
                        ELogicDataTunnelCommandType.Request,
                        msUtility.InstanceID(), LogicDataTunnelProtocol.EVELogicID, _comboNode.reference, dataParameters);

                    msUtility.logicDataTunnelManager().SendMessage(requestTimerCalendarLogicDataMessage);
                }
                break;
        }
    }

    /// <summary>
    /// Refreshes the row's timed flag, and the panel's feedback bar when the panel is open, before
    /// acting on who made the change.
    /// </summary>
    private void onTimerChange(Base sender, SceneWeekTimer oTimer, EChanger eChanger)
    {
        this._comboGfx.baseItemRow.isTimed = _comboNode.isTimed;

        if (_timerGfx != null)
        {
            _timerGfx.isFeedbackBarVisible = sender.IsWaitingTimerResponse(oTimer);
        }

        switch (eChanger)
        {
            // Reloads the timer snapshot from the node and rebuilds an open panel's events from
            // it.
            case EChanger.GUI:
                timers = new SceneWeekTimerCollection(sender.GetTimers());
                if (_timerGfx != null)
                {
                    _timerGfx.RemoveAllEvents();
                    _timerGfx.DispatchEvents();
                    _timerGfx.Update();
                }
                break;
            // Sends the changed week timer through _eve.
            case EChanger.Model:
                _eve.DispatchTimer(oTimer);
                break;
        }

    }

    /// <summary>
    /// Builds a new icon-style drop-down that lists every option of the node in option order,
    /// ignoring descriptionsEnabled. Unlike the constructor loop, it has no exception handling.
    /// </summary>
    private syvelinIGui3dEveRowDropDownProController CloneComponent()
    {
        syvelinIGui3dEveRowDropDownProController cloneComponent = msFactory.CreateDropDown(this._comboGfx.baseItemRow.label);
        cloneComponent.item.eVisualStyle = syvelinGui3dItem.EVisualStyle.IconStyle;
        cloneComponent.Update();

        for (int i = 0; i < _comboNode.descriptions.Count; i++)
        {
            Texture2D icon = this._m_resources.GetTexture2D(_comboNode.icons[i].srcId);
            Color32 iconColor;

            if (_comboNode.icons[i].enableColors)
                iconColor = new Color32(_comboNode.icons[i].color.r, _comboNode.icons[i].color.g, _comboNode.icons[i].color.b, _comboNode.icons[i].color.a);
            else
                iconColor = Color.white;

            // Map-style scenes get icon-only rows without an arrow. Other scenes show description
            // and icon.
            if (_comboNode.scene.isGuiMapStyle)
            {
                cloneComponent.DisableDropDownArrow(true);
                cloneComponent.AddItem("", iconColor, icon,
                msUtility.textureTransform(_comboNode.icons[i].textureTransform.size, _comboNode.icons[i].textureTransform.offset));

            }
            else
            {
                cloneComponent.AddItem(_comboNode.descriptions[i], iconColor, icon,
                msUtility.textureTransform(_comboNode.icons[i].textureTransform.size, _comboNode.icons[i].textureTransform.offset));
            }
        }

        cloneComponent.baseItemRow.withoutBackground = true;
        // Starts on the main widget's selected row. Callers that know an option value overwrite
        // this selection.
        cloneComponent.selectedItem = this._comboGfx.selectedItem;
        cloneComponent.Update();
        return cloneComponent;
    }

    /// <summary>
    /// The confirm bar is cleared on every mode change. Only Favorites can turn it back on.
    /// </summary>
    private void onChangeEditMode(EEditMode mode)
    {
        if (_comboGfx != null)
        {
            this._comboGfx.baseItemRow.isConfirmActionBarVisible = false;
        }
        // Info, Normal and Recording leave timer mode off. Every editor mode turns it on, and
        // Favorites also checks membership. Modes without a case only clear the confirm bar.
        switch (mode)
		{
			case EEditMode.Info:
				{
                    if (_comboGfx != null)
                        _comboGfx.isTimerMode = false;
				}
				break;
			case EEditMode.Normal:
				{
                    if (_comboGfx != null)
                        _comboGfx.isTimerMode = false;
				}
				break;
			case EEditMode.Recording:
				{
                    if (_comboGfx != null)
                        _comboGfx.isTimerMode = false;
				}
				break;
            case EEditMode.Timer:
            case EEditMode.EditUI:
            case EEditMode.ForceTimer:
            case EEditMode.TimerCalendar:
                {
                    if (_comboGfx != null)
                        _comboGfx.isTimerMode = true;
                }
                break;
            case EEditMode.Favorites:
                {
                    if (_comboGfx != null)
                    {
                        _comboGfx.isTimerMode = true;

                        // Shows the confirm bar when the current favorites list already holds an
                        // entry with this node's reference.
                        if (_msSceneController != null && _msSceneController.currentFavoriteNode != null && _msSceneController.currentFavoriteNode.favoriteList != null)
                        {
                            this._comboGfx.baseItemRow.isConfirmActionBarVisible = (_msSceneController.currentFavoriteNode.favoriteList
                                    .Where(x => x.reference == this._comboNode.reference)
                                    .Count()) > 0;
                        }
                    }
                }
                break;
		}
    }

    /// <summary>
    /// True only while node, widget and _eve are all set. That is after construction with non-null
    /// arguments and before Destroy.
    /// </summary>
    private bool isValid()
    {
        return (this._comboGfx != null && this._eve != null && this._comboNode != null);
    }

    /// <summary>
    /// Handles the tunnel reply to the "days_get" request. Only GUI-side changes are read, and the
    /// tunnel JSON is parsed for this instance's ID.
    /// </summary>
    private void onCalendarDaysLogicDataMessage(Base sender_base, EChanger eChanger)
    {
        if (eChanger == EChanger.GUI)
        {
            LogicDataTunnelProtocol request = LogicDataTunnelProtocol.ToLogicDataTunnelProtocol(sender_base.scene.logicDataTunnel.json, msUtility.InstanceID());
            if (request != null)
            {
                // The tunnel is shared by the whole scene, so replies for other components are
                // skipped by reference.
                if (request.componentReference == this._comboNode.reference)
                {
                    if (request.plugin == ELogicDataTunnelPluginType.Timer && request.command == ELogicDataTunnelCommandType.Response)
                        if (request.parameters.ContainsKey("days_get"))
                        {
                            // Grows the array by one for each date string. DateTimeStyles 0 is
                            // None, and a string that fails TryParse leaves DateTime.MinValue in
                            // its slot.
                            DateTime[] selectedDays = new DateTime[0];
                            String daysBase64Decoded = LogicDataTunnelProtocol.DecodeBase64(request.parameters["days_get"]);
                            if (!string.IsNullOrEmpty(daysBase64Decoded))
                            {
                                List<object> daysJson = syvelin.syvelinJson.ParseAsArray(daysBase64Decoded);
                                if (daysJson != null)
                                {
                                    // Each array element is cast to string, so a non-string
                                    // element throws InvalidCastException.
                                    foreach (string day in daysJson)
                                    {
                                        System.Array.Resize(ref selectedDays, selectedDays.Length + 1);
                                        DateTime.TryParse(day, System.Globalization.CultureInfo.InvariantCulture, 0, out selectedDays[selectedDays.Length - 1]);
                                    }
                                }

                                // The dates are parsed even if the panel was closed meanwhile, but
                                // they are applied only to an open panel.
                                if (_timerGfx != null)
                                {
                                    _timerGfx.selectedDateInCalendar = selectedDays;
                                }
                                syvelin.Console.WriteLine("TIMER DAYS ARRIVED");
                            }
                        }
                }
            }
        }
    }

    /// <summary>
    /// Handles the ForceTimer "get" reply with the same instance, reference and plugin filters as
    /// the calendar handler.
    /// </summary>
    private void onForceTimerLogicDataMessage(Base sender_base, EChanger eChanger)
    {
        if (eChanger == EChanger.GUI)
        {
            LogicDataTunnelProtocol request = LogicDataTunnelProtocol.ToLogicDataTunnelProtocol(sender_base.scene.logicDataTunnel.json, msUtility.InstanceID());
            if (request != null)
            {
                if (request.componentReference == this._comboNode.reference)
                {
                    if (request.plugin == ELogicDataTunnelPluginType.ForceTimer && request.command == ELogicDataTunnelCommandType.Response)
                    {
                        if (request.parameters.ContainsKey("get"))
                        {
                            // The payload is base64 text holding a JSON list of ForceTimerModel
                            // entries.
                            List<ForceTimerModel> ftmList = ForceTimerModel.FromJSON(LogicDataTunnelProtocol.DecodeBase64(request.parameters["get"]));

                            syvelin.Console.WriteLine("DATA ARRIVED");
                            if (_forceTimerGfx != null)
                            {
                                // Replaces every row with one start/end-date row per entry. Each
                                // row's drop-down is preset from the entry's decimal Value through
                                // Byte.Parse.
                                _forceTimerGfx.removeAllItemToList();
                                foreach (ForceTimerModel ftm in ftmList)
                                {
                                    syvelinIGui3dEveRowForceTimerProController ftrGfx = _forceTimerGfx.addEvent(EForceTimerRowStyle.StartEndDate);
                                    syvelinIGui3dEveRowDropDownProController dropDown = CloneComponent();
                                    byte value = Byte.Parse(ftm.Value);
                                    dropDown.selectedItem = value;
                                    dropDown.Update();

                                    ftrGfx.startDateTime = ftm.StartDate;
                                    ftrGfx.endDateTime = ftm.EndDate;
                                    ftrGfx.uiStyle = EForceTimerRowStyle.StartEndDate;
                                    ftrGfx.AddComponent(dropDown);
                                    ftrGfx.Update();
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Same as the ForceTimer reply handler, but it accepts only TimerCalendar replies and shows
    /// the rows in StartDate style.
    /// </summary>
    private void onTimerCalendarLogicDataMessage(Base sender_base, EChanger eChanger)
    {
        if (eChanger == EChanger.GUI)
        {
            LogicDataTunnelProtocol request = LogicDataTunnelProtocol.ToLogicDataTunnelProtocol(sender_base.scene.logicDataTunnel.json, msUtility.InstanceID());
            if (request != null)
            {
                if (request.componentReference == this._comboNode.reference)
                {
                    if (request.plugin == ELogicDataTunnelPluginType.TimerCalendar && request.command == ELogicDataTunnelCommandType.Response)
                    {
                        if (request.parameters.ContainsKey("get"))
                        {
                            List<ForceTimerModel> ftmList = ForceTimerModel.FromJSON(LogicDataTunnelProtocol.DecodeBase64(request.parameters["get"]));

                            syvelin.Console.WriteLine("DATA ARRIVED");
                            if (_forceTimerGfx != null)
                            {
                                _forceTimerGfx.removeAllItemToList();
                                foreach (ForceTimerModel ftm in ftmList)
                                {
                                    syvelinIGui3dEveRowForceTimerProController ftrGfx = _forceTimerGfx.addEvent(EForceTimerRowStyle.StartEndDate);
                                    syvelinIGui3dEveRowDropDownProController dropDown = CloneComponent();
                                    byte value = Byte.Parse(ftm.Value);
                                    dropDown.selectedItem = value;
                                    dropDown.Update();

                                    ftrGfx.startDateTime = ftm.StartDate;
                                    ftrGfx.endDateTime = ftm.EndDate;
                                    // Rows are created with the StartEndDate style and switched to
                                    // StartDate here, so only the start date is shown even though
                                    // the end date is set.
                                    ftrGfx.uiStyle = EForceTimerRowStyle.StartDate;
                                    ftrGfx.AddComponent(dropDown);
                                    ftrGfx.Update();
                                }
                            }
                        }
                    }
                }
            }
        }
    }

}
