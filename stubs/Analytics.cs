// Stand-in for the Google Analytics plug-in: it keeps the views the game logs and sends nothing.
using System.Collections.Generic;

public enum GameAnalytics_Views { Game_Play }

public class GoogleAnalytics
{
	public static GoogleAnalytics instance = new GoogleAnalytics();
	public List<GameAnalytics_Views> sent = new List<GameAnalytics_Views>();
	public void SendlogForView(GameAnalytics_Views view) => sent.Add(view);
}
