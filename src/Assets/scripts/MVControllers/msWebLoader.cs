//! The loading of a dynamic web page row's page. The row's controller only stops it; no line of the app starts one,
//! so there is nothing to stop.
public class msWebLoader
{
    /// <summary>
    /// Calling this repeatedly or before any load has no effect.
    /// </summary>
    public void Stop()
    {
    }
}
