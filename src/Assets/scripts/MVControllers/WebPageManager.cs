//! Tells the rows that show a web page that the pages changed.
public delegate void webPageManagerEvent();

//! The app's web pages, reached through msUtility.WebPageManager(); the dynamic web page rows listen to onUpdate.
public class WebPageManager
{
    #region Private Variables
    private webPageManagerEvent _onUpdate;
    #endregion

    #region Public Variables
    public webPageManagerEvent onUpdate
    {
        get { return _onUpdate; }
        set { _onUpdate = value; }
    }
    #endregion
}
