using UnityEngine;

//! A line of text on its own GameObject. Nothing is drawn: Update lays the text out in its container,
//! from the container's top-left corner plus offset, by anchor, and keeps the result in textBounds (local).
public class syvelinGui3dMeshText : syvelinIGui3dMeshText
{
  //! Glyph width per font size.
  private const float                           kCharWidth = 0.6f;
  private GameObject                            _gameObject;
  private string                                _text = "";
  private Color                                 _color = Color.white;
  private float                                 _fontSize = syvelinGui3dSystem.fontSize;
  private bool                                  _editable;
  private TextAnchor                            _anchor = TextAnchor.MiddleCenter;
  private Vector3                               _containerSize = Vector3.zero;
  private Vector3                               _offset = Vector3.zero;
  private Bounds                                _textBounds;

  #region Properties
  public GameObject                     gameObject { get { return _gameObject; } }
  public Transform                      transform { get { return _gameObject.transform; } }
  public string                         text { get { return _text; } set { _text = value ?? ""; } }
  public Color                          color { get { return _color; } set { _color = value; } }
  public float                          fontSize { get { return _fontSize; } set { _fontSize = value; } }
  public bool                           editable { get { return _editable; } set { _editable = value; } }
  public TextAnchor                     anchor { get { return _anchor; } set { _anchor = value; } }
  public Vector3                        containerSize { get { return _containerSize; } set { _containerSize = value; } }
  public Vector3                        offset { get { return _offset; } set { _offset = value; } }
  public Bounds                         textBounds { get { return _textBounds; } }
  #endregion

  #region Methods
  public void                           Init()
  {
    _gameObject = new GameObject("text");
  }

  //! A text item in the font colour, just in front of its parent.
  public static syvelinGui3dMeshText    Create(GameObject oParent, string name)
  {
    syvelinGui3dMeshText oText = new syvelinGui3dMeshText();
    oText.Init();
    oText.gameObject.name = name;
    oText.color = syvelinGui3dSystem.fontColor;
    oText.gameObject.transform.parent = oParent.transform;
    oText.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, -0.01f);
    return oText;
  }

  public Vector3                        MeasureText(string text)
  {
    return new Vector3(text.Length * _fontSize * kCharWidth, _fontSize, 0.0f);
  }

  //! Types into an editable text: '\b' erases the last character; true when '\n' or '\r' confirms it.
  public bool                           Type(string input)
  {
    bool confirmed = false;
    foreach (char c in _editable ? input : "") {
      if (c == '\b') {
        _text = _text.Length > 0 ? _text.Substring(0, _text.Length - 1) : _text;
      } else if (c == '\n' || c == '\r') {
        confirmed = true;
      } else {
        _text += c;
      }
    }
    return confirmed;
  }

  public void                           Update()
  {
    Vector3 size = MeasureText(_text);
    int column = (int) _anchor % 3;
    int row = (int) _anchor / 3;
    float x = _offset.x + ((_containerSize.x - size.x) * column * 0.5f);
    float y = _offset.y - ((_containerSize.y - size.y) * row * 0.5f);
    _textBounds = new Bounds(new Vector3(x + (size.x * 0.5f), y - (size.y * 0.5f), 0.0f), size);
  }
  #endregion
}
