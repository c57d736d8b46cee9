namespace syvelin.Eden.SceneGraph
{
    // What the edit UI changed on a node.
    public class EditUIModel
    {
        private string _name;
        public string Name { get { return _name; } set { _name = value; } }
    }
}
