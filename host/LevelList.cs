// The level list that the GameInit scene's GameManager held: one LevelData per level ID, in
// LevelDataManager's case order, with its chicken reward per difficulty, its hint prices, whether a
// failed try may be repeated, and the first three cards open.
using System.Collections.Generic;

namespace Host
{
    public static class LevelList
    {
        public static readonly string[] Ids =
        {
            "puzzle08_elephant", "puzzle79_submarine", "puzzle26_thequery", "puzzle_kangaroo", "puzzle75_wolfgoatcabbage",
            "puzzle_ironring", "puzzle_new1415", "puzzle17_mouse", "puzzle_thehotel", "puzzle01_donkey", "puzzle35_pigpen",
            "puzzle_shark", "puzzle_pony", "puzzle_thebee", "puzzle15_circus", "puzzle_bus", "puzzle_cogwheel", "puzzle11_party",
            "puzzle_rockstar", "puzzle98_medieval", "puzzle_archery", "puzzle13_infantsprogress", "puzzle_moonhammer",
            "puzzle_pets", "puzzle68_threedoor", "puzzle_primarycolours", "puzzle_vertigo", "puzzle_threehares",
            "puzzle80_dividedfarm", "puzzle_bee", "puzzle_threejugs", "puzzle_theballoon", "puzzle_fourpubs", "puzzle_prison",
            "puzzle_cuckooclock", "puzzle_roadtrip", "puzzle20_romeojuliet", "puzzle_monkeyandcoconuts", "puzzle_paris",
            "puzzle_unicorn", "puzzle28_trenchfootball", "puzzle_theaeroplane", "puzzle05_quinties", "puzzle77_centaurs",
            "puzzle_theredhead", "puzzle_mountaingoat", "puzzle_thekiller", "puzzle29_potofgold", "puzzle95_mineshaft",
            "puzzle_17horses", "puzzle_antnest", "puzzle_icecube", "puzzle_getmygoat", "puzzle_flamingo",
            "puzzle16_ancientgreek", "puzzle_roundtable", "puzzle_bicycletour", "puzzle_frogpond", "puzzle_sunkentreasure",
            "puzzle69_fourdoor", "puzzle_spyphone", "puzzle_climbingmonkey", "puzzle_threecards", "puzzle_klondike",
            "puzzle_readinginbed", "puzzle97_japaneseprincess", "puzzle76_cannibals", "puzzle_crackthesafe",
            "puzzle_spotthedog", "puzzle_aquarium", "puzzle_dinnerparty", "puzzle09_trainofthought",
            "puzzle_impossible_triangle", "puzzle_thewaterjet", "puzzle84_fouroaks", "puzzle30_monkeyandbananas", "puzzle_vortex",
        };

        // The levels whose aim offers 30, 40 and 70 chickens for easy, medium and hard.
        private static readonly HashSet<string> ThreeDifficulties = new HashSet<string>
        {
            "puzzle_new1415", "puzzle_cogwheel", "puzzle_unicorn", "puzzle_primarycolours", "puzzle_flamingo", "puzzle_vortex",
        };

        // The levels that a wrong answer ends: their puzzles fail them without a retry (failedLevel with
        // repeatable false), so the failed screen may explain them.
        private static readonly HashSet<string> NotRepeatable = new HashSet<string>
        {
            "puzzle_ironring", "puzzle_thebee", "puzzle_bus", "puzzle_moonhammer", "puzzle_theballoon", "puzzle_paris",
            "puzzle_theaeroplane", "puzzle_icecube", "puzzle_thewaterjet", "puzzle_climbingmonkey", "puzzle_dinnerparty",
            "puzzle68_threedoor", "puzzle69_fourdoor", "puzzle_fourpubs", "puzzle_monkeyandcoconuts", "puzzle_pets",
            "puzzle_roundtable", "puzzle_theredhead", "puzzle_threecards",
        };

        public static GameManager.LevelData[] Build()
        {
            var levels = new GameManager.LevelData[Ids.Length];
            for (int i = 0; i < Ids.Length; i++)
            {
                var data = new GameManager.LevelData();
                data.currentLevelID = Ids[i];
                data.levelNumber = i + 1;
                data.levelChickens = ThreeDifficulties.Contains(Ids[i]) ? new List<int> { 30, 40, 70 } : new List<int> { 30 };
                // Hint1 to Hint3 and the answer; a level's scene decides which of them it shows.
                data.hintsCost = new List<int> { 20, 40, 60, 80 };
                data.repeatable = !NotRepeatable.Contains(Ids[i]);
                data.description = data.descriptionCompleted = data.aim = data.failure = data.success = string.Empty;
                data.cardUnlocked = data.cardRevealed = i < 3;
                levels[i] = data;
            }
            return levels;
        }
    }
}
