//! The list of items that a pop-up shows.
public class syvelinGui3dEvePopUpList
{
}
