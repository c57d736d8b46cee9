// The app's model as its services see it: the resources that hand out its textures.
public class eve_model
{
    #region Private Variables

    private syvelin.Unity.ResourcesManager _resources = null;

    #endregion

    #region Public Variables

    public syvelin.Unity.ResourcesManager Resources { get { return _resources; } }

    #endregion

    public eve_model(syvelin.Unity.ResourcesManager resources)
    {
        _resources = resources;
    }
}
