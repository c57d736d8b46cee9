//! The corner bits of a rounded rectangle's cornerMask.
public enum syvelinRoundedRectangleMetrics
{
  kTopLeft = 1,
  kTopRight = 2,
}
