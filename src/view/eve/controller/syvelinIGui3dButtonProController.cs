//! A Pro button, as its graphic state callbacks name it.
public interface syvelinIGui3dButtonProController
{
}
