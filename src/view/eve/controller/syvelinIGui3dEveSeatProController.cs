//! A row for a seat.
public interface syvelinIGui3dEveSeatProController : syvelinIGui3dEveRowProController
{
}
