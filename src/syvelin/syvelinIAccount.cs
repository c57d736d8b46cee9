namespace syvelin
{
    // A stored account: its name, the user it logs in as, its license id and whether it takes notifications ("true"/"false").
    public interface syvelinIAccount
    {
        string name { get; }
        string user { get; }
        string license { get; }
        string notification { get; }
    }
}
