/// <summary>
/// An animal the game moves.
/// </summary>
public class Bot : Animal
{
    public bool mustLookOnTarget;
}
