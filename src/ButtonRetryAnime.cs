/// <summary>
/// The retry button's pulse: UIScale's, switched by animeFlag.
/// </summary>
public class ButtonRetryAnime : UIScale
{
    public bool animeFlag
    {
        get { return scaleFlag; }
        set { scaleFlag = value; }
    }
}
