/// <summary>
/// Lists the tutorial kinds; GetEnum returns the name of each member before lenght_sentinel, whose
/// value serves as the count.
/// </summary>
public static class TutorialTypes
{
    public enum TutorialType
    {
        Click, Drag, Mix , Text, lenght_sentinel
    }

    public static string[] GetEnum()
    {
        string[] enumArr = new string[(int)TutorialType.lenght_sentinel];

        for (int i = 0; i < (int)TutorialType.lenght_sentinel; i++)
        {
            enumArr[i] = ((TutorialType)i).ToString();
        }

        return enumArr;
    }
}
