/*
 * Global objective state shared across scenes. SetObjective stores the current objective and, when
 * priority is set, flashes the major-objective GUI. GetObjectiveText turns the stored objective
 * into display text. For counted objectives it works out the remaining amount from the player's
 * progress at the moment it is called.
 */
using UnityEngine;

// A pure manager script that performs various tasks calculated to return a string with the current objective.

public static class ObjectiveManager
{
	public enum objectives
	{
		NOTHING,
		FINDHOUSE,
		FINDKATE,
		FINDCLUES,
		FINDPAGES,
		EXPLORE,
		ACTIVATEGENERATORS,
		ELEVATORESCAPE,
		SECUREHOUSE,
		ESCAPE,
		HIDEINROOM,
		GATE,
		LEAVE,
		FINDKATESHORT
	}

	/// <summary>
	/// Static fields are not reset by scene loads, so the objective carries over between levels
	/// until it is set again.
	/// </summary>
	public static objectives objective = objectives.NOTHING;

	public static bool playedOutsideWarn = false;

	public static bool instructDoor = false;

	public static bool hideInstruct = false;

	/// <summary>
	/// Called with no arguments, this sets FINDKATE and shows no notice.
	/// </summary>
	public static void SetObjective(objectives pobjective = objectives.FINDKATE, bool priority = false)
	{
		objective = pobjective;

		if (priority)
			Game.values.gamegui.InitializeGUI("majorobjective", 3f, GUIManager.displayanimations.FADEINOUT);
	}

	/// <summary>
	/// Gets the objective text.
	/// </summary>
	/// <returns>The objective text.</returns>
	public static string GetObjectiveText()
	{
		switch (objective)
		{
			case objectives.LEAVE:
				return "Something's downstairs \ninvestigate";

			case objectives.FINDHOUSE:
				return "Get to Kate's house";

			case objectives.FINDKATE:
				return "Search for Kate's whereabouts";

			case objectives.FINDKATESHORT:
				return "Find Kate";

			case objectives.FINDCLUES:
				return "Search for clues as to \nKate's disappearance";

			case objectives.GATE:
				return "Investigate scream \nbeyond the back gate";

			case objectives.FINDPAGES:
				// The remaining count is recomputed on every call; for example, with
				// necessaryprogress 8 and progress 3, the text reads "Find remaining 5 pages".
				return "Find remaining " + (Game.values.view.necessaryprogress - Game.values.view.progress) + " pages";

			case objectives.EXPLORE:
				return "Explore the area";

			case objectives.ACTIVATEGENERATORS:
				return "Activate " + (Game.values.view.necessaryprogress - Game.values.view.progress) + " generators to \npower the elevator and escape";

			case objectives.ELEVATORESCAPE:
				return "Escape using the elevator \nin the main hall";

			case objectives.SECUREHOUSE:
				return "Secure the house by locking \n" + (Game.values.view.necessaryprogress - Game.values.view.progress) + " remaining windows/doors";

			case objectives.HIDEINROOM:
				// Reading this objective's text also sets hideInstruct, so fetching the text has a
				// side effect.
				hideInstruct = true;
				return "Hide in your room";

			case objectives.ESCAPE:
				return "Find a way out of the forest fire";

			// NOTHING is the only member without a case, so it yields an empty string.
			default:
				return string.Empty;
		}
	}
}
