/// <summary>
/// Stores the story text for each level as string constants, ten per mission across three missions,
/// named MsnM_LvlN for mission M and level N. The constants hold only text, and nothing here picks
/// a string from a mission and level number, so code that needs one has to name the matching
/// constant directly.
/// </summary>
public class LevelDetails
{
    // Mission - 1 [Locate the files]
    public const string Msn1_Lvl1 = "You have infiltrated the island occupied by enemy troops. Kill the guard near the entrance.";
    /// <summary>
    /// Levels within a mission read as one running story: this text follows level 1's kill by
    /// saying the gunshot was heard, so changing one text may mean changing its neighbours too.
    /// </summary>
    public const string Msn1_Lvl2 = "A few guards have heard the gunshot. They are looking for the shooter. Kill or be killed.";
    public const string Msn1_Lvl3 = "Kill the soldiers near the tents so you can make your way towards the main building.";
    public const string Msn1_Lvl4 = "More soldiers have arrived to guard the main building. Clear the area.";
    public const string Msn1_Lvl5 = "You are close to the main building. Kill the nearby soldier to move forward.";
    public const string Msn1_Lvl6 = "I don't think these guys are ready to quit. Teach them a lesson by killing the newly arrived soldiers.";
    public const string Msn1_Lvl7 = "We hacked the enemy communication. New troops have arrive at the far side of the island. Use the tower to your advantage.";
    public const string Msn1_Lvl8 = "Fall back. The enemies have taken the hold the main building again.";
    public const string Msn1_Lvl9 = "You have a good spot now. Clear the area and move towards the main builing.";
    /// <summary>
    /// The tenth text closes mission 1: the files have been acquired and the player must fight
    /// their way out.
    /// </summary>
    public const string Msn1_Lvl10 = "Ok! We have acquired the files we needed but you have to fight your way out. Good luck!";

    // Mission - 2 [Locate the Evidence]
    public const string Msn2_Lvl1 = "According to the intel we gathered there is some more data regarding our target in this abandoned prison. Take down the soldier to move in.";
    /// <summary>
    /// Mission 2 takes place in the prison, and its levels build toward the control room and the
    /// data download that level 7 reports as done.
    /// </summary>
    public const string Msn2_Lvl2 = "Take down the soldier guarding the control room and the tower.";
    public const string Msn2_Lvl3 = "This place in infected with thugs and mercenaries. Keep killing.";
    public const string Msn2_Lvl4 = "We are close to the control room. Kill the far off enemies who may target you.";
    /// <summary>
    /// This text refers back to falling back to a sniping spot, which ties it to the levels before
    /// it.
    /// </summary>
    public const string Msn2_Lvl5 = "It was a good decision to fall back and take a good sniping spot. Our intel suggested that more soldiers were arriving to guard the control room.";
    public const string Msn2_Lvl6 = "You are close to the control room. Try to buy us some time so we can download the required data.";
    public const string Msn2_Lvl7 = "Good! We acquired the needed information. Try to fight your way out but I must warn you that more soldiers are being transferred to the prison.";
    public const string Msn2_Lvl8 = "Keep killing, its not the last of them.";
    public const string Msn2_Lvl9 = "I hope we are close. I never taught there would be so many thugs out here.";
    public const string Msn2_Lvl10 = "That's the last of them. Kill them and come home, we need you for the next assignment.";

    // Mission - 3 [Crush the Rebel]
    public const string Msn3_Lvl1 = "Based on the intel our target is hiding in this deserted downtown. Kill the goon to declare the war.";
    /// <summary>
    /// Mission 3 moves to the downtown setting, and its later levels bring in a friendly team whose
    /// path the player clears.
    /// </summary>
    public const string Msn3_Lvl2 = "A couple of soldiers a trying to target you. Show them how kill your target.";
    public const string Msn3_Lvl3 = "This city is full of rodents. Cleanse this dump.";
    public const string Msn3_Lvl4 = "These goons are easy, you kill one and the other start shooting aimlessly.";
    public const string Msn3_Lvl5 = "Now they are showing some fight. Kill them before they get you.";
    public const string Msn3_Lvl6 = "Some more soldiers have arrived. Show them who is the hitman around here.";
    public const string Msn3_Lvl7 = "Keep going, we are close to our target.";
    public const string Msn3_Lvl8 = "Our delta team is moving in. Kill the enemy soldiers to clear their path.";
    public const string Msn3_Lvl9 = "Nice work. Our team is in, all you have to do now is to keep the enemy thugs at bay.";
    /// <summary>
    /// This is the last text of the last mission: it sends the player home but still asks them to
    /// kill the remaining enemies.
    /// </summary>
    public const string Msn3_Lvl10 = "Good work soldier. Our delta team has completed their mission. You are free to come home but don't forget to cleanup the remaining thugs.";
}
