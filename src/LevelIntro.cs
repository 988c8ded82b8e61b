/*
 * Supplies the briefing line for a level. The three arrays are filled by an Editor context-menu
 * command and saved with the component, rather than built at run time. FncGetLevelIntro picks an
 * array by the exact name of the active scene and indexes it by level id. Any other scene gets one
 * generic line.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelIntro : MonoBehaviour
{
	/// <summary>
	/// Each array holds one briefing per level of one mission, indexed from 0. Each has ten entries
	/// once GetLevelIntros has run.
	/// </summary>
	public string[] IntroMission1;
	public string[] IntroMission2;
	public string[] IntroMission3;

	[System.Serializable]
	public class ClassIntroMission1
	{
	}

	/// <summary>
	/// ContextMenu makes this method runnable from the component's menu in the Unity Editor. It
	/// replaces all three arrays wholesale, discarding any text edited in the Inspector. The result
	/// must then be saved with the scene or prefab to exist at run time.
	/// </summary>
	[ContextMenu("Get Level Intros")]
	private void GetLevelIntros()
	{
		IntroMission1 = new string[10];
		IntroMission2 = new string[10];
		IntroMission3 = new string[10];

		// Entries are read by position, so index n is the briefing for level n of the mission.
		// Inserting or reordering lines shifts which level shows which text.
		IntroMission1[0] = "You have infiltrated the island occupied by enemy troops. Kill the guard near the entrance.";
		IntroMission1[1] = "A few guards have heard the gunshot. They are looking for the shooter. Kill or be killed.";
		IntroMission1[2] = "Kill the soldiers near the tents so you can make your way towards the main building.";
		IntroMission1[3] = "More soldiers have arrived to guard the main building. Clear the area.";
		IntroMission1[4] = "You are close to the main building. Kill the nearby soldier to move forward.";
		IntroMission1[5] = "I don't think these guys are ready to quit. Teach them a lesson by killing the newly arrived soldiers.";
		IntroMission1[6] = "We hacked the enemy communication. New troops have arrive at the far side of the island. Use the tower to your advantage.";
		IntroMission1[7] = "Fall back. The enemies have taken the hold the main building again.";
		IntroMission1[8] = "You have a good spot now. Clear the area and move towards the main builing.";
		IntroMission1[9] = "Ok! We have acquired the files we needed but you have to fight your way out. Good luck!";

		IntroMission2[0] = "According to the intel we gathered there is some more data regarding our target in this abandoned prison. Take down the soldier to move in.";
		IntroMission2[1] = "Take down the soldier guarding the control room and the tower.";
		IntroMission2[2] = "This place in infected with thugs and mercenaries. Keep killing.";
		IntroMission2[3] = "We are close to the control room. Kill the far off enemies who may target you.";
		IntroMission2[4] = "It was a good decision to fall back and take a good sniping spot. Our intel suggested that more soldiers were arriving to guard the control room.";
		IntroMission2[5] = "You are close to the control room. Try to buy us some time so we can download the required data.";
		IntroMission2[6] = "Good! We acquired the needed information. Try to fight your way out but I must warn you that more soldiers are being transferred to the prison.";
		IntroMission2[7] = "Keep killing, its not the last of them.";
		IntroMission2[8] = "I hope we are close. I never taught there would be so many thugs out here.";
		IntroMission2[9] = "That's the last of them. Kill them and come home, we need you for the next assignment.";

		IntroMission3[0] = "Based on the intel our target is hiding in this deserted downtown. Kill the goon to declare the war.";
		IntroMission3[1] = "A couple of soldiers a trying to target you. Show them how kill your target.";
		IntroMission3[2] = "This city is full of rodents. Cleanse this dump.";
		IntroMission3[3] = "These goons are easy, you kill one and the other start shooting aimlessly.";
		IntroMission3[4] = "Now they are showing some fight. Kill them before they get you.";
		IntroMission3[5] = "Some more soldiers have arrived. Show them who is the hitman around here.";
		IntroMission3[6] = "Keep going, we are close to our target.";
		IntroMission3[7] = "Our delta team is moving in. Kill the enemy soldiers to clear their path.";
		IntroMission3[8] = "Nice work. Our team is in, all you have to do now is to keep the enemy thugs at bay.";
		IntroMission3[9] = "Good work soldier. Our delta team has completed their mission. You are free to come home but don't forget to cleanup the remaining thugs.";
	}

	/// <summary>
	/// lvlId is used directly as an array index. It must lie between 0 and the array length minus
	/// one, or C# throws IndexOutOfRangeException. For example, lvlId 3 in "S4_Island 3" returns
	/// the fourth mission-two line.
	/// </summary>
	public string FncGetLevelIntro(int lvlId)
	{
		// The comparison is exact, including spaces and the trailing digit. A scene saved under
		// another name falls through to the generic line.
		if (SceneManager.GetActiveScene().name == "S3_JungleBase 2")
		{
			return IntroMission1[lvlId];
		}

		if (SceneManager.GetActiveScene().name == "S4_Island 3")
		{
			return IntroMission2[lvlId];
		}

		if (SceneManager.GetActiveScene().name == "S5_DesertBase 2")
		{
			return IntroMission3[lvlId];
		}

		// Used for every scene not matched above, whatever lvlId is.
		return "Kill the enemy shooter before you run out of time.";
	}
}
