// Stand-in for the publisher SDK's namespace qy: the game's files import it and use no member of it.
namespace qy {
    /// <summary>Placeholder so that "using qy;" compiles.</summary>
    public static class Placeholder { }
}
