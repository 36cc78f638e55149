/// <summary>
/// Fills a fixed array of 15 English messages about resource updates, downloads and the network.
/// GlobalDefine.Words reads the array during static setup. The index is the only key (words[8] is
/// the confirm label, words[9] the cancel label), so new text must keep the existing slots.
/// </summary>
public class WordsConfig
{
    public string[] words;
    public WordsConfig()
    {
        words = new string[15];
        words[0] = "Can't connect to resource server, please try again!";
        words[1] = "The total amount of this update is";
        words[2] = "Continue";
        words[3] = "The total amount of this update (large) is";
        words[4] = "Loading...(not consuming data)";
        words[5] = "Updating, please secure the current internet condition";
        words[6] = "Unloading...(not consuming data)";
        words[7] = "Incorrect signature, logging off...";
        words[8] = "Ok";
        words[9] = "Cancel";
        words[10] = "MB resources need to be downloaded. Do you want to continue?";
        words[11] = "Download zip failure.";
        words[12] = "Download file failure.please quit and restart the game.";
        words[13] = "Quit";
        words[14] = "Please check the network connection and restart the game";       
    }
}
