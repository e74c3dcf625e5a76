/// <summary>
/// The two ages an AgeAbility can hold and report through AgeChanged.
/// </summary>
public enum Age
{
    Child,
    Adult
}
