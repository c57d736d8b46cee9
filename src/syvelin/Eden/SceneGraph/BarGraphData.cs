namespace syvelin.Eden.SceneGraph
{
    // How a bar graph writes its value.
    public class BarGraphData
    {
        private string _textFormat;
        public string TextFormat { get { return _textFormat; } }

        public BarGraphData(string textFormat) { _textFormat = textFormat; }
    }
}
