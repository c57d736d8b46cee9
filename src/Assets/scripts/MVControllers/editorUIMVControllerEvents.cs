// What the edit UI controller tells: its row's text and icons changed, or its row removed.
public delegate void editorUIMVControllerTextEvent(editUIMVController sender, string text);
/// <summary>
/// Icon and action events carry only the sender; handlers read anything else from it.
/// </summary>
public delegate void editorUIMVControllerIconEvent(editUIMVController sender);
public delegate void editorUIMVControllerActionEvent(editUIMVController sender);
