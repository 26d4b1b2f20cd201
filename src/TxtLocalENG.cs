/*
 * Holds the game's English texts in a table of 9 topics by 100 lines and returns them by topic
 * number and line number. Init fills the table, and each of the three public getters calls it on
 * first use through a shared flag, so a caller can start with any getter and never reads an
 * unfilled table. GetText returns one cell, or an empty string for numbers out of range.
 * GetMaxPartition and GetMaxIndex give the highest topic number and each topic's highest filled
 * line number, so a caller can walk a topic from 0 to that value inclusive. The table, the flag
 * and the two length fields belong to one component instance, so each instance fills its own copy.
 */
using UnityEngine;

/// <summary>
/// Выводит текст на формы из соответствующего перечня (перечисление по темам)
/// </summary>
public class TxtLocalENG : MonoBehaviour {
    
    /// <summary>
    /// Set only by Init and read by every getter. While it is false, the table still holds the
    /// nulls it got when the array was created, so each getter calls Init before touching
    /// strTextLocal. Nothing sets it back to false.
    /// </summary>
    bool flag_init_current_array = false;
    
    /// <summary>
    /// Upper bound for topic numbers in GetText and the outer loop bound in Init. It must not
    /// exceed the first dimension of strTextLocal (9), or Init would throw
    /// IndexOutOfRangeException. GetMaxPartition returns this value minus one, so 9 gives 8.
    /// </summary>
    int nLengthPartition = 9;       // ко-во тем для перечня
    /// <summary>
    /// Upper bound for line numbers in GetText and the inner loop bound in Init. It must not exceed
    /// the second dimension (100). GetMaxIndex also uses it as the upper bound in its partition
    /// check.
    /// </summary>
    int nLengthIndex = 100;         // ко-во строк для перечня
    
    /// <summary>
    /// Indexed as [topic, line]. The sizes here are literals, set apart from the two length fields.
    /// If the fields are made smaller, some cells can no longer be reached through GetText. If they
    /// are made larger, Init and GetText run past the end of the array.
    /// </summary>
    string[,] strTextLocal = new string[9, 100];

    /// <summary>
    /// Возвращает текст по указанным параметрам
    /// </summary>
    public string GetText(int partition, int index) {
        // Fills the table on first use. Without this call the first read would return null instead
        // of text, because nothing else calls Init. Unity does not treat a method named Init as
        // one of its message methods.
        if (! flag_init_current_array) { Init(); }
        // Both numbers are checked against the length fields, not the array itself. Any negative
        // or too-large value, such as partition 9 or index 100, skips the read and falls through
        // to the empty return instead of throwing.
        if (partition >= 0 && partition < nLengthPartition && index >= 0 && index < nLengthIndex) {
            // A cell inside the range can still be empty: lines past a topic's filled entries,
            // every third line of topic 5, and all of topic 7 hold string.Empty from Init, never
            // null.
            return strTextLocal[partition, index];
        } 
        // Requests out of range get the same empty string as unfilled cells, so a caller cannot
        // tell the two cases apart from the result.
        return string.Empty;
    }

    /// <summary>
    /// Возвращает максимально возможный (индекс) темы для данного перечня с учетом снижения индекса на -1
    /// </summary>
    public int GetMaxPartition() {
        // The Init call does not change the returned value, which depends only on
        // nLengthPartition. It keeps the first-use fill the same as in the other getters.
        if (! flag_init_current_array) { Init(); }
        // With 9 topics this returns 8, the last valid topic number, so a loop over 0 to 8
        // inclusive covers every topic.
        return nLengthPartition - 1;
    }


    /// <summary>
    /// Возвращает максимально возможный (индекс) строки для данного перечня с учетом снижения индекса на -1
    /// </summary>
    public int GetMaxIndex(int partition) {
        // The same first-use fill as in GetText. The counts below are literals, so the result does
        // not depend on what Init wrote.
        if (! flag_init_current_array) { Init(); }

        // Stays 0 for any partition outside 0 to 99, so such a call returns -1. A caller looping
        // from 0 to the result inclusive then reads no lines.
        int max = 0;
        // The partition is bounded here by nLengthIndex (100), not nLengthPartition. Topics 9 to
        // 99 pass this check, reach the final else, which also sets 0, and so return -1.
        if (partition >= 0 && partition < nLengthIndex) {
            max = nLengthIndex;                     // значение ко-ва строк по-умолчанию
            // Each max is a line count for one topic, and the method returns count - 1 as the
            // highest line number. For example, topic 0 has count 13 and gives 12, and topic 4 has
            // count 84 and gives 83. A caller that loops from 0 to the returned value inclusive
            // sees exactly count lines.
            if (partition == 0) max = 13;
            else if (partition == 1) max = 21;
	        else if (partition == 2) max = 24;
		    else if (partition == 3) max = 36;
		    else if (partition == 4) max = 84;
		    else if (partition == 5) max = 90;
		    else if (partition == 6) max = 5;
		    else if (partition == 7) max = 0;
		    else if (partition == 8) max = 39;
            else max = 0;
        }
        // Subtracting one turns a count into the highest line number. Topic 7 has count 0 and
        // returns -1, even though Init writes eleven empty strings there. Topic 6 has count 5 and
        // returns 4, matching its five titles at 0 to 4.
        return max - 1;
    }



    /// <summary>
    /// Выполняет инициализацию перечня.
    /// </summary>
    public void Init ()
    {
        // The flag is set before the fill, so the getters stop calling Init after the first fill.
        // Calling Init again gives the same table, because the loops below clear every cell and
        // the assignments write the same texts back.
        flag_init_current_array = true;
        
        // Clears all 9 x 100 cells to string.Empty first, replacing the nulls from array creation.
        // Every cell not assigned below, such as entries 13 to 99 of topic 0, then reads as an
        // empty string rather than null.
        for (int i=0; i<nLengthPartition; i++) {
            for (int j=0; j<nLengthIndex; j++) {
                strTextLocal[i,j] = string.Empty;
            }
        }
        
        // Topic 0 holds 13 one-sentence hints at entries 0 to 12, matching the count 13 in
        // GetMaxIndex. The \n sequences inside these strings are line breaks stored as part of the
        // text.
        strTextLocal[0,0] = "The higher the level of a tower,\n the less gold it earns";
		strTextLocal[0,1] = "The farther you are from the Great Capital,\n the more expensive special abilities are in battle";
		strTextLocal[0,2] = "The more territory you’ve conquered,\n the more taxes you gain for your treasury";
		strTextLocal[0,3] = "Armor value is deducted from damage \n dealt by mechanical towers";
		strTextLocal[0,4] = "Arcane shield reduces damage\n done to magic towers";
		strTextLocal[0,5] = "Completing \"Crystals\" and \"Treasury\" \n modes increases your chances of victory";
		strTextLocal[0,6] = "A few lower level towers \n will earn more coins\n than one high level tower";
		strTextLocal[0,7] = "All special abilities \n are activated by dragging";
		strTextLocal[0,8] = "Restoring buildings in the Capital\n has a significant impact on your combat effectiveness.\n Try different combinations!";
		strTextLocal[0,9] = "You can deconstruct a tower for elements \n with no penalties at any moment in battle.";
		strTextLocal[0,10] = "New towers become available\n once you’ve learned them in Librarium";
		strTextLocal[0,11] = "The \"Treasury\" mode is completed \n without support from the Great Capital";
		strTextLocal[0,12] = "Buildings restored in the Capital\n can be deconstructed to return\n all crystals spent on it";
		
		
		
		
        // Topic 1 holds 21 entries, 0 to 20: notices about what is required first, warnings about
        // resources, yes/no questions, and two bare building names at 18 and 19. Its count in
        // GetMaxIndex is 21.
        strTextLocal[1,0] = "To research this tower you need to restore the Arcane Academy";
		strTextLocal[1,1] = "To research this tower you need to restore the Factory first";
		strTextLocal[1,2] = "Research the previous tower first";
		strTextLocal[1,3] = "There are insufficient gold bars in the treasury for this research";
		strTextLocal[1,4] = "More power crystals required";
		strTextLocal[1,5] = "More coins required to build this";
		strTextLocal[1,6] = "Insufficient gold bars in the treasury";
		strTextLocal[1,7] = "Are you sure you want to leave the battle?";
		strTextLocal[1,8] = "Retry battle?";
		strTextLocal[1,9] = "The Power Sphere is yet to be found!";
		strTextLocal[1,10] = "Your treasury is full";
		strTextLocal[1,11] = "Your gold stash is at max capacity";
		strTextLocal[1,12] = "Would you like to provide feedback on the game?";
		strTextLocal[1,13] = "Restore the \"Merchants Guild\" building first";
		strTextLocal[1,14] = "Restore the \"Lightning\" building first";
		strTextLocal[1,15] = "Restore the \"Artillery\" building first";
		strTextLocal[1,16] = "Restore the \"Time Laboratory\" building first";
		strTextLocal[1,17] = "Ward off the main attack first";
		// Entries 18 and 19 repeat the building names that topic 3 stores at entries 9 and 6. They
		// are separate cells, so renaming a building means editing both topics.
		strTextLocal[1,18] = "Lightning";
		strTextLocal[1,19] = "Artillery";
		strTextLocal[1,20] = "Are you sure you want to leave the game?";
		
		
		
		
        // Topic 2 stores levels as pairs: an even entry is a title and the next odd entry is its
        // description. Level n, counting from 0, uses entries 2n and 2n+1; for example n = 5 uses
        // 10 and 11. Twelve pairs give 24 entries, 0 to 23, matching the count 24.
        strTextLocal[2,0] = "Level I. The Path Begins";
		strTextLocal[2,1] = "The lost tome is found! The power that had restrained evil for so long is in human hands again";
		strTextLocal[2,2] = "A Year of Bad Harvest";
		strTextLocal[2,3] = "The ballistae guarding Royal Warehouses have failed to stop hordes of mechanical monsters";
		strTextLocal[2,4] = "Level III. Merchants Way";
		strTextLocal[2,5] = "Sea proximity has made this crossroads a part of the main trade route of the Empire";
		strTextLocal[2,6] = "Level IV. The Place of Power";
		strTextLocal[2,7] = "For many years the stone altar has hidden the Sphere of Power from the enemy";
		strTextLocal[2,8] = "Level V. Toogoh the Great";
		strTextLocal[2,9] = "On your way to the Obelisk of Silence you saw Toogoh the Great. He’s even bigger than you could imagine!";
		strTextLocal[2,10] = "Level VI. Living Stones";
		strTextLocal[2,11] = "Deep down, in the dark corners of an abandoned mining tunnel, stone guardians have awaken";
		strTextLocal[2,12] = "Level VII. Wind of the plains";
		strTextLocal[2,13] = "These plains are deceitfully deserted, but even the skies are fraught with danger. Reaching the mountain outpost will not be easy";
		strTextLocal[2,14] = "Level VIII. Frontier fort";
		strTextLocal[2,15] = "The last Imperial building on the way to the Dark Lands. Its walls keep the second Sphere of Power secure";
		// This title contains a line break, unlike the other titles in this topic.
		strTextLocal[2,16] = "Level IX.\n Road to the Dark Lands";
		strTextLocal[2,17] = "For many a year humans dare not walk this road. We shall be those to break the silence of these lands!";
		strTextLocal[2,18] = "Level X. The Ravine";
		strTextLocal[2,19] = "The way to the Citadel of Cold lies through this ravine inhabited by horrifying monsters";
		strTextLocal[2,20] = "Level XI. The Dark Plateau";
		strTextLocal[2,21] = "The enemy’s vanguard have gathered on this plateau to fight back the Empire";
		strTextLocal[2,22] = "Level XII. The Final Battle";
		strTextLocal[2,23] = "Evil has nowhere to fall back to. This is the ultimate battle";
		
		
		
		
		// Topic 3 describes buildings of the capital. Entries 0 to 23 form eight triples of name,
		// background text and effect text, so building k (0 to 7) uses 3k, 3k+1 and 3k+2. For
		// example, Merchants Guild is k = 6 at entries 18, 19 and 20.
		strTextLocal[3,0] = "Factory";
		strTextLocal[3,1] = "There was a time when the most ingenious and powerful towers were created behind these gates. This building is primarily required for those who decided to follow the path of mechanics";
		strTextLocal[3,2] = "All mechanical blueprints are available for research! Treasury capacity increased by 500 gold bars";
		strTextLocal[3,3] = "Arcane Academy";
		strTextLocal[3,4] = "All wisdom of the Empire was concentrated within these walls. Here the most powerful magic towers were created. This building is primarily require for those who decided to follow the path of magic";
		strTextLocal[3,5] = "All magic blueprints are available for research! Treasury capacity increased by 500 gold bars";
		strTextLocal[3,6] = "Artillery";
		strTextLocal[3,7] = "Sometimes one barrage of these massive weapons could decide the outcome of an entire battle. This building is a monument to the power of Imperial Engineers! Restoring it is a matter of honor!";
		strTextLocal[3,8] = "Special Attack: artillery barrage deals area damage with explosive shells. The ideal weapon for destroying big groups of weak enemies";
		strTextLocal[3,9] = "Lightning";
		strTextLocal[3,10] = "Only the most accomplished mages of the Empire had access to this divine weapon. Chronicles say that in prime years the power of lightning was enough to kill a troll with one shot! A pity it is ruined now";
		strTextLocal[3,11] = "Special Attack: lightning strike deals high dot damage and stuns the enemy ";
		strTextLocal[3,12] = "Demolitionists Guild";
		strTextLocal[3,13] = "My uncle knew a thing or two about good mines. This knowledge would come in handy for protecting crystals of power. Perhaps there are some samples left in the ruins of this workshop?";
		strTextLocal[3,14] = "Special Ability: a mine field is deployed before the power crystal. A mine detonates and deals damage when an enemy comes in proximity";
		strTextLocal[3,15] = "Saboteurs Guild";
		strTextLocal[3,16] = "It was often said here, that wars are won by whatever means necessary. Weaken the enemy before battle – that is saboteurs’ mission";
		strTextLocal[3,17] = "Health and speed of all enemies is decreased";
		strTextLocal[3,18] = "Merchants Guild";
		strTextLocal[3,19] = "Imperial merchants always knew how to get a good prince on the elements, and their caravans delivered gold for the army right to the battlefield";
		strTextLocal[3,20] = "Special Ability: using in battle gives 100 gold coins. Upgrades increase reward for victories in battle. Reduces tower building costs";
		strTextLocal[3,21] = "Time Workshop";
		strTextLocal[3,22] = "Time could be manipulated in this workshop – speeding it up and even turning it back! It is simply unbelievable that there was a time when the Empire held knowledge of such power";
		strTextLocal[3,23] = "Allows speeding up time in battle, makes it possible to rewind 3 waves back in time in case of defeat. Upgrade decreases special attacks cooldown time";
		// From entry 24 the layout changes to pairs of name and text, with the effect stated
		// inside the same text, often after a \n. Six pairs fill 24 to 35, giving 36 entries to
		// match the count 36. Any code that computes positions with the triple rule does not reach
		// these entries correctly.
		strTextLocal[3,24] = "Royal Warehouses";
		strTextLocal[3,25] = "Now that the royal warehouses are secure from goblin rains, we can use the materials stored within.\n Tower cost in battle reduced by 25 coins";
		strTextLocal[3,26] = "Ancient Treasure";
		strTextLocal[3,27] = "Leaving this place, people hid a few power crystals here. This treasure will come in handy!\n Added three power crystals";
		strTextLocal[3,28] = "Obelisk of Power";
		strTextLocal[3,29] = "Eternal silence has bound this land – even a hundred yards away from the Obelisk, it is impossible to say a word. Using its power royal sorcerers learned to create two towers of silence in battle with no expenses";
		strTextLocal[3,30] = "Mountain Outpost";
		strTextLocal[3,31] = "The mountain outpost that once guarded the Empire from black dragons attacks. The powder formula developed in its workshops will increase the radius of rocket launchers by 25%";
		strTextLocal[3,32] = "Citadel of Cold";
		strTextLocal[3,33] = "High in the mountains we found a tower. The sorcerer that had lived there, hid from powers of the dark for many years shrouded by blizzard that hurt all approaching enemies.\n Blizzard damage is now increased";
		strTextLocal[3,34] = "Skeleton Treasure";
		strTextLocal[3,35] = "Having fled the battlefield, the army of the dead left a chest with power crystals.\n Three power crystals added";
		
		
		
		
		strTextLocal[4,0] = "Ballista I";
		strTextLocal[4,1] = "Rapid-fire tower. Useless against armored monsters";
		strTextLocal[4,2] = "Ballista II";
		strTextLocal[4,3] = "Rapid-fire tower. Useless against armored monsters";
		strTextLocal[4,4] = "Ballista III";
		strTextLocal[4,5] = "Rapid-fire tower. Useless against armored monsters";
		strTextLocal[4,6] = "Cannon I";
		strTextLocal[4,7] = "Deals damage to a group of enemies, only hits ground targets. Does not penetrate armor";
		strTextLocal[4,8] = "Cannon II";
		strTextLocal[4,9] = "Deals damage to a group of enemies, only hits ground targets. Does not penetrate armor";
		strTextLocal[4,10] = "Cannon III";
		strTextLocal[4,11] = "Deals damage to a group of enemies, only hits ground targets. Does not penetrate armor";
		strTextLocal[4,12] = "Generator I";
		// Generator descriptions differ between levels because the stated fire-rate bonus grows:
		// none at level I, 10% at II and 20% at III.
		strTextLocal[4,13] = "Increases damage dealt by mechanical towers by 30%";
		strTextLocal[4,14] = "Generator II";
		strTextLocal[4,15] = "Increases damage dealt by mechanical towers by 30% and rate of fire by 10%";
		strTextLocal[4,16] = "Generator III";
		strTextLocal[4,17] = "Increases damage dealt by mechanical towers by 30% and rate of fire by 20%";
		strTextLocal[4,18] = "Machinegun I";
		strTextLocal[4,19] = "Universal rapid-fire tower. Does not penetrate armor";
		strTextLocal[4,20] = "Machinegun II";
		strTextLocal[4,21] = "Universal rapid-fire tower. Does not penetrate armor";
		strTextLocal[4,22] = "Heavy ballista I";
		strTextLocal[4,23] = "Deals high damage, hits only ground targets. Good at penetrating armor";
		strTextLocal[4,24] = "Heavy ballista II";
		strTextLocal[4,25] = "Deals high damage, hits only ground targets. Good at penetrating armor";
		strTextLocal[4,26] = "Anti-air I";
		strTextLocal[4,27] = "Deals high damage, hits only aerial targets. Good at penetrating armor";
		strTextLocal[4,28] = "Anti-air II";
		strTextLocal[4,29] = "Deals high damage, hits only aerial targets. Good at penetrating armor";
		strTextLocal[4,30] = "Mortar I";
		strTextLocal[4,31] = "Deals damage to a group of enemies, hits only ground targets. Penetrates armor";
		strTextLocal[4,32] = "Mortar II";
		strTextLocal[4,33] = "Deals damage to a group of enemies, hits only ground targets. Penetrates armor";
		strTextLocal[4,34] = "Electric Shock I";
		strTextLocal[4,35] = "Creates a static field around the nearest mechanical towers, that deals periodic damage";
		strTextLocal[4,36] = "Electric Shock II";
		strTextLocal[4,37] = "Creates a static field around the nearest mechanical towers, that deals periodic damage";
		strTextLocal[4,38] = "Stun I";
		strTextLocal[4,39] = "Creates a sonic field around the nearest mechanical towers, that occasionally slows enemies";
		strTextLocal[4,40] = "Stun II";
		strTextLocal[4,41] = "Creates a sonic field around the nearest mechanical towers, that occasionally slows enemies";
		strTextLocal[4,42] = "Lightning I";
		strTextLocal[4,43] = "Deals magic damage. Low rate of fire";
		strTextLocal[4,44] = "Lightning II";
		strTextLocal[4,45] = "Deals magic damage. Low rate of fire";
		strTextLocal[4,46] = "Lightning III";
		strTextLocal[4,47] = "Deals magic damage. Low rate of fire";
		strTextLocal[4,48] = "Slowing I";
		strTextLocal[4,49] = "Slows down enemies";
		strTextLocal[4,50] = "Slowing II";
		strTextLocal[4,51] = "Slows down enemies";
		strTextLocal[4,52] = "Slowing III";
		strTextLocal[4,53] = "Slows down enemies";
		strTextLocal[4,54] = "Silence I";
		strTextLocal[4,55] = "Denies enemy spells in area of effect";
		strTextLocal[4,56] = "Silence II";
		strTextLocal[4,57] = "Denies enemy spells in area of effect";
		strTextLocal[4,58] = "Silence III";
		strTextLocal[4,59] = "Denies enemy spells in area of effect";
		strTextLocal[4,60] = "Disintegration I";
		strTextLocal[4,61] = "Deals high magic damage, can disintegrate an enemy";
		strTextLocal[4,62] = "Disintegration II";
		strTextLocal[4,63] = "Deals high magic damage, can disintegrate an enemy";
		strTextLocal[4,64] = "Fire I";
		strTextLocal[4,65] = "Deals magic damage. Average rate of fire";
		strTextLocal[4,66] = "Fire II";
		strTextLocal[4,67] = "Deals magic damage. Average rate of fire";
		strTextLocal[4,68] = "Light I";
		strTextLocal[4,69] = "Can put an enemy to rout";
		strTextLocal[4,70] = "Light II";
		strTextLocal[4,71] = "Can put an enemy to rout";
		strTextLocal[4,72] = "Blizzard I";
		strTextLocal[4,73] = "Slows down enemies that get in the tower’s action radius";
		strTextLocal[4,74] = "Blizzard II";
		strTextLocal[4,75] = "Deals damage. Slows down enemies that get in the tower’s action radius";
		strTextLocal[4,76] = "Dispel I";
		strTextLocal[4,77] = "Dispels magic shield";
		strTextLocal[4,78] = "Dispel II";
		strTextLocal[4,79] = "Dispels magic shield";
		strTextLocal[4,80] = "Voiceless I";
		strTextLocal[4,81] = "Denies the enemy the ability to cast spells for 30 second";
		strTextLocal[4,82] = "Voiceless II";
		strTextLocal[4,83] = "Permanently denies the enemy the ability to cast spells";
		
		
		
		
		
		// Topic 5 lists enemies in triples of name, description and an empty entry, so enemy e
		// uses 3e, 3e+1 and 3e+2. For example, Troll is e = 8 at 24 and 25, with 26 empty. Thirty
		// triples fill 0 to 89, matching the count 90, so a caller walking the whole topic also
		// reaches the empty third entries.
		strTextLocal[5,0] = "Bat";
		strTextLocal[5,1] = "Radiated by dark magic bats grew up to considerable proportions. Gathering in swarms, they attack belated travelers. Ballista is a dangerous weapon against these enemies";
		// The third slot of every triple holds string.Empty, so GetText(5, 3e+2) returns an empty
		// string for each enemy e.
		strTextLocal[5,2] = string.Empty;
		strTextLocal[5,3] = "Mechanical bug";
		strTextLocal[5,4] = "A steam-driven walking robot. Created to attack crops. Armored, immune to guard towers’ arrows – but perishes to bolts of lightning-towers";
		strTextLocal[5,5] = string.Empty;
		strTextLocal[5,6] = "Goblin";
		strTextLocal[5,7] = "Goblins compensate their lack of physical strength with cunning and agility. They attack in large groups, but yield to Imperial cannons";
		strTextLocal[5,8] = string.Empty;
		strTextLocal[5,9] = "Ork";
		strTextLocal[5,10] = "Physically developed and well-armed orks constitute the core of greenskins’ attack strength. To impede their advance you will need more attack towers";
		strTextLocal[5,11] = string.Empty;
		strTextLocal[5,12] = "Orc Berserker";
		strTextLocal[5,13] = "Great physical power and dauntless courage makes berserkers a formidable foe. First level towers cannot take them on";
		strTextLocal[5,14] = string.Empty;
		strTextLocal[5,15] = "Wolf";
		strTextLocal[5,16] = "Hasty angry wolves have come out of the woods to battle alongside with greenskins. Do not pose much threat if slowed by magic";
		strTextLocal[5,17] = string.Empty;
		strTextLocal[5,18] = "Angry Rat";
		strTextLocal[5,19] = "A fast and always hungry rat, the essence of rage and haste. The easiest way to deal with a rat swarm attack is using cannon and ballistae";
		strTextLocal[5,20] = string.Empty;
		strTextLocal[5,21] = "Goblin Shaman";
		strTextLocal[5,22] = "A goblin that has learned the basics of magic. Can summon angry rats to the battlefield; that’s as far as his talent for magic goes. If you take too long to kill him, he might cause you a lot of problems";
		strTextLocal[5,23] = string.Empty;
		strTextLocal[5,24] = "Troll";
		strTextLocal[5,25] = "A huge troll overgrown with fungus is the strongest of greenskins. Upon taking damage falls into battle rage and heals completely. Cannot be defeated without Level 3 towers";
		strTextLocal[5,26] = string.Empty;
		strTextLocal[5,27] = "Lizard";
		strTextLocal[5,28] = "A recruit in the army of humanlike lizzards, armed with a spear. Weak, can be killed by Level I towers – of course, if you build enough of those";
		strTextLocal[5,29] = string.Empty;
		strTextLocal[5,30] = "Lizard Warrior";
		strTextLocal[5,31] = "A distinguished and experienced warrior that has been through many battles. Many of such lizards died storming Level 3 towers";
		strTextLocal[5,32] = string.Empty;
		strTextLocal[5,33] = "Arcane Bat";
		strTextLocal[5,34] = "A bat created by magic, appears on the battlefield in great numbers. Imperial machineguns deal with swarms of these bats the best";
		strTextLocal[5,35] = string.Empty;
		strTextLocal[5,36] = "Warlock";
		strTextLocal[5,37] = "The most wise one of lizards, capable of summoning a swarm of bats. Loses this ability if affected by towers of silence and thus stops posing a serious threat";
		strTextLocal[5,38] = string.Empty;
		strTextLocal[5,39] = "Warg";
		strTextLocal[5,40] = "A warg is one of the most fearsome and cunning beasts in these steppes. Its danger is in its speed. Slow it down before going for the kill!";
		strTextLocal[5,41] = string.Empty;
		strTextLocal[5,42] = "Stone Spider";
		strTextLocal[5,43] = "A small creature made of stone chips by evil will. Level I towers should have no trouble dealing with it";
		strTextLocal[5,44] = string.Empty;
		strTextLocal[5,45] = "Golem";
		strTextLocal[5,46] = "A huge undeveloped creature made of rustic stone. A clumsy yet hard enemy";
		strTextLocal[5,47] = string.Empty;
		strTextLocal[5,48] = "Ore Golem";
		strTextLocal[5,49] = "Made of hastily broached ore blocks, this creature has almost no response to physical damage. With no magic towers around, only a heavy ballista can deal with it";
		strTextLocal[5,50] = string.Empty;
		strTextLocal[5,51] = "Crystalline Golem";
		strTextLocal[5,52] = "Crystals of which this golem is made of, reflect a small portion of magical influence. If you dispel the magic shield,  defeating this golem will be much easier";
		strTextLocal[5,53] = string.Empty;
		strTextLocal[5,54] = "Smaller Pterodactyl";
		strTextLocal[5,55] = "This flying lizard is small, but dangerous. Arm Level 3 ballistae!";
		strTextLocal[5,56] = string.Empty;
		strTextLocal[5,57] = "Large Pterodactyl";
		strTextLocal[5,58] = "A quick and tough flying lizard. Fire towers and rocket launchers should help you fend off a pterodactyl attack";
		strTextLocal[5,59] = string.Empty;
		strTextLocal[5,60] = "Airship";
		strTextLocal[5,61] = "A masterpiece of Goblin engineering – a flying bomb-carrier. Its armor plating makes it invulnerable to all types of mechanical towers, perhaps except for rocket launchers";
		strTextLocal[5,62] = string.Empty;
		strTextLocal[5,63] = "Black Bat";
		strTextLocal[5,64] = "These horrible creatures nest in cavities of evil trees. The best way to fight them are rapid-fire towers, like fire and machinegun";
		strTextLocal[5,65] = string.Empty;
		strTextLocal[5,66] = "Demonic Wolf";
		strTextLocal[5,67] = "A beast escaped from the depths of the fiery abyss. It seems undefeatable unless you have a way to slow it down and high level towers";
		strTextLocal[5,68] = string.Empty;
		strTextLocal[5,69] = "Imp";
		strTextLocal[5,70] = "A winged demon, spawn of hell, enemy to all the living. Fighting off these creatures seems unlikely without Level 4 towers";
		strTextLocal[5,71] = string.Empty;
		strTextLocal[5,72] = "Skeleton";
		strTextLocal[5,73] = "Bones of an unquiet soldier risen from the ground by dark magic, that crave battle. Imperial garrisons would destroy armies of such skeletons with Level 2 towers";
		strTextLocal[5,74] = string.Empty;
		strTextLocal[5,75] = "Skeleton Warrior";
		strTextLocal[5,76] = "A famed warrior perished in battle a long time ago and now risen again by a dark evil will. Looks fragile, but looks may be deceiving. Level 4 towers reduce these skeletons to bone-dust";
		strTextLocal[5,77] = string.Empty;
		strTextLocal[5,78] = "Mechanical Golem";
		strTextLocal[5,79] = "Mechanics and evil magic resurrected this terrifying armor. Only higher magic and bolts of a heavy ballista can penetrate it";
		strTextLocal[5,80] = string.Empty;
		strTextLocal[5,81] = "Dark Sorcerer";
		strTextLocal[5,82] = "An adept of evil that has lost his corporeal form. Puts a magic shield on monsters surrounding him, but loses this abilities in proximity to Towers of Silence";
		strTextLocal[5,83] = string.Empty;
		strTextLocal[5,84] = "Evil tree";
		strTextLocal[5,85] = "Grown in hard soil of dark swamps, this tree can attack with swarms of bats. Imperial Military Manual instructs to use machineguns and fire towers to destroy these creatures";
		strTextLocal[5,86] = string.Empty;
		strTextLocal[5,87] = "Bone Warden";
		strTextLocal[5,88] = "The legendary ancient creature that guards the entrance to the den of evil. There are no known strategies to defeat it – no one has battle the Bone Warden and lived to tell the tale";
		strTextLocal[5,89] = string.Empty;
		
		
		
		
		
		// Topic 6 holds five short titles at entries 0 to 4, matching the count 5 in GetMaxIndex.
		strTextLocal[6,0] = "Full Treasury";
		strTextLocal[6,1] = "A Handful of Gold";
		strTextLocal[6,2] = "A Heap of Gold";
		strTextLocal[6,3] = "Legacy";
		strTextLocal[6,4] = "Infinite Gold";
		
		
		
		// Topic 7 entries 0 to 10 get string.Empty, the same value the clearing loop gave them.
		// GetMaxIndex reports -1 for this topic, so a caller looping up to that value reads none
		// of these entries.
		strTextLocal[7,0] =	string.Empty;
		strTextLocal[7,1] =	string.Empty;
		strTextLocal[7,2] =	string.Empty;
		strTextLocal[7,3] =	string.Empty;
		strTextLocal[7,4] =	string.Empty;
		strTextLocal[7,5] =	string.Empty;
		strTextLocal[7,6] =	string.Empty;
		strTextLocal[7,7] =	string.Empty;
		strTextLocal[7,8] =	string.Empty;
		strTextLocal[7,9] =	string.Empty;
		strTextLocal[7,10] = string.Empty;
		
		
		
		
		
		// Topic 8 gathers interface labels, mode names, price strings and stat captions at entries
		// 0 to 38, matching the count 39. Captions that stand before a number end with a colon,
		// and the mode names at 7 and 8 begin with a line break.
		strTextLocal[8,0] = "Defeat all monsters without support from the capital and save a thousand gold coins. This weill increase your treasury by 100 gold bars";
		strTextLocal[8,1] = "Don’t let a single enemy near the crystal";
		strTextLocal[8,2] = "+30 per hour";
		strTextLocal[8,3] = "+60 per hour";
		strTextLocal[8,4] = "+90 per hour";
		strTextLocal[8,5] = "Begin Battle!";
		// Entry 6 is "Level" and entry 24 is "Level " with a trailing space. They are separate
		// cells, so editing one leaves the other unchanged.
		strTextLocal[8,6] = "Level";
		strTextLocal[8,7] = "\n( Gold Rush )";
		strTextLocal[8,8] = "\n( Crystal Defense )";
		strTextLocal[8,9] = "Tap to continue";
		strTextLocal[8,10] = "LOADING...";
		strTextLocal[8,11] = "Librarium";
		strTextLocal[8,12] = "Enemies";
		strTextLocal[8,13] = "Towers";
		strTextLocal[8,14] = "Enemies Description";
		strTextLocal[8,15] = "Tower Research";
		// Entries 16 to 19 are price labels stored as plain text. GetText returns them exactly as
		// written, with no currency or number formatting applied in this class.
		strTextLocal[8,16] = "0.99$";
		strTextLocal[8,17] = "2.99$";
		strTextLocal[8,18] = "9.99$";
		strTextLocal[8,19] = "49.99";
		strTextLocal[8,20] = "per hour";
		strTextLocal[8,21] = "Upgrade";
		strTextLocal[8,22] = "Deconstruct";
		strTextLocal[8,23] = "Build";
		strTextLocal[8,24] = "Level ";
		strTextLocal[8,25] = "Radius:";
		strTextLocal[8,26] = "Damage:";
		strTextLocal[8,27] = "Stun:";
		// Entries 26 and 28 hold the same caption. Callers reach them by different line numbers,
		// so changing one does not change the other.
		strTextLocal[8,28] = "Damage:";
		strTextLocal[8,29] = "More charges:";
		strTextLocal[8,30] = "Mines Damage:";
		strTextLocal[8,31] = "Income multiplier:";
		strTextLocal[8,32] = "Bulk Purchase Department:";
		strTextLocal[8,33] = "Poisoned Springs:";
		strTextLocal[8,34] = "Thorns in boots:";
		strTextLocal[8,35] = "Lightning recharging:";
		strTextLocal[8,36] = "Artillery reloading:";
		strTextLocal[8,37] = "Research";
		// The last assignment is entry 38, which is why GetMaxIndex uses 39 for topic 8. Adding an
		// entry here means raising that count too, or a caller looping to GetMaxIndex never
		// reaches the new line.
		strTextLocal[8,38] = "Charge:";
    }
}
