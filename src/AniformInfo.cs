/*
 * Maps a spawned object's name, including Unity's "(Clone)" suffix, to a fixed aniform index and
 * wraps it in an AniformInfo.
 */
using System.Collections.Generic;


public class AniformInfo
{
    public int aniformIndex;
    
    public AniformInfo(int index)
    {
        aniformIndex = index;
    }
    
    private static Dictionary<string, int> index_matcher;

    
    public static AniformInfo GetAniformInfo(string _name)
    {
        // Any name that is not listed, such as "red" without the suffix, keeps index 0.
        int index = 0;
        switch (_name)
        {
            case "red(Clone)":
            index = 3;
            break;
            case "rockster(Clone)":
            index = 9;
            break;
            case "spidah(Clone)":
            index = 17;
            break;
            case "frosty(Clone)":
            index = 6;
            break;
            case "hawkeye(Clone)":
            index = 18;
            break;
            case "seorse(Clone)":
            index = 10;
            break;
        }
        return new AniformInfo(index);
    }
}
