/// <summary>
/// Names the four game modes; the mode select buttons treat minGame as always unlocked.
/// </summary>
public enum ModeTypes
{
    minGame,
    freeMode,
    careerMode,
    schoolBusMode
}
