/*
 * Declares a three-step Stage enum and an Ordinal enum whose default values 0 to 10 match their
 * names.
 */
namespace AppIdentity
{
  public enum Stage
  {
    Initial,
    Middle,
    Final,
  }

    public enum Ordinal
    {
        Zero,
        One,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight,
        Nine,
        Ten,
    }
}
