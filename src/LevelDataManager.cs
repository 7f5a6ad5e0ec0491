/*
 * Maps a level identifier string to two unlock thresholds, a required creature count and a
 * required number of completed puzzles, and writes them into a level record owned by the caller.
 * The one static method reads the record's currentLevelID, picks the case whose string equals it
 * exactly, and overwrites the threshold fields in place through its ref parameter. No state is
 * kept between calls, so the result depends only on the ID passed in. The method can be called
 * without an instance of the component. The Unity lifecycle methods hold no code, so attaching the
 * component to a scene object adds no behaviour of its own.
 */
using UnityEngine;

/// <summary>
/// The class derives from MonoBehaviour so it can sit on a GameObject. The threshold lookup is
/// static and reads no instance fields, so callers reach it as LevelDataManager.GetLevelData
/// without finding a component first.
/// </summary>
public class LevelDataManager : MonoBehaviour
{
    void Start()
    {
        
    }

    /// <summary>
    /// Fills the thresholds for levelData.currentLevelID. Because the argument is passed by ref,
    /// the assignments land in the caller's own variable, and C# requires that variable to be
    /// definitely assigned before the call. Any field a case does not assign keeps the value it had
    /// before the call. Every case writes only constants, so two calls with the same ID always
    /// produce the same thresholds.
    /// </summary>
    public static void GetLevelData(ref GameManager.LevelData levelData)
    {
        // A switch on a string compares ordinally and is case-sensitive. An ID that differs only
        // in letter case or has extra whitespace matches no case and drops to default. A null ID
        // matches no case either and also lands in default.
        switch (levelData.currentLevelID)
        {
            // The first two levels only set the puzzle requirement to 0. requiredChickens is not
            // assigned for them, so it stays at whatever value the record already held.
            case "puzzle08_elephant":
                levelData.requiredPuzzlesCompleted = 0;
                break;
            case "puzzle79_submarine":
                levelData.requiredPuzzlesCompleted = 0;
                break;
            case "puzzle26_thequery":
                // Creature thresholds are written as a base count times 10. Here 0 * 10 = 0
                // creatures with no puzzles needed.
                levelData.requiredChickens = 0 * 10;
                levelData.requiredPuzzlesCompleted = 0;
                break;
            // From here every case sets both fields as a creature tier plus a puzzle count. For
            // example, puzzle_kangaroo gets 11 * 10 = 110 creatures and 1 completed puzzle.
            case "puzzle_kangaroo":
                levelData.requiredChickens = 11 * 10;
                levelData.requiredPuzzlesCompleted = 1;
                break;
            case "puzzle75_wolfgoatcabbage":
                levelData.requiredChickens = 11 * 10;
                levelData.requiredPuzzlesCompleted = 1;
                break;
            // Levels in the same creature tier need not share a puzzle count. puzzle_ironring
            // keeps the 110-creature tier of the two levels above it but asks for 3 puzzles rather
            // than 1. That matches the count of the 210-creature levels that follow.
            case "puzzle_ironring":
                levelData.requiredChickens = 11 * 10;
                levelData.requiredPuzzlesCompleted = 3;
                break;
            // The next tier is 21 * 10 = 210 creatures with 3 puzzles, and the four levels down to
            // puzzle01_donkey use the same pair.
            case "puzzle_new1415":
                levelData.requiredChickens = 21 * 10;
                levelData.requiredPuzzlesCompleted = 3;
                break;
            case "puzzle17_mouse":
                levelData.requiredChickens = 21 * 10;
                levelData.requiredPuzzlesCompleted = 3;
                break;
            case "puzzle_thehotel":
                levelData.requiredChickens = 21 * 10;
                levelData.requiredPuzzlesCompleted = 3;
                break;
            case "puzzle01_donkey":
                levelData.requiredChickens = 21 * 10;
                levelData.requiredPuzzlesCompleted = 3;
                break;
            // Here the tier rises to 39 * 10 = 390 creatures and the puzzle count doubles from 3
            // to 6.
            case "puzzle35_pigpen":
                levelData.requiredChickens = 39 * 10;
                levelData.requiredPuzzlesCompleted = 6;
                break;
            case "puzzle_shark":
                levelData.requiredChickens = 39 * 10;
                levelData.requiredPuzzlesCompleted = 6;
                break;
            case "puzzle_pony":
                levelData.requiredChickens = 39 * 10;
                levelData.requiredPuzzlesCompleted = 6;
                break;
            case "puzzle_thebee":
                levelData.requiredChickens = 53 * 10;
                levelData.requiredPuzzlesCompleted = 6;
                break;
            case "puzzle15_circus":
                levelData.requiredChickens = 53 * 10;
                levelData.requiredPuzzlesCompleted = 6;
                break;
            // puzzle_bus keeps the 530-creature tier of the two levels above it, but its puzzle
            // count jumps from 6 to 12. So within a tier the step in puzzles can come before the
            // step in creatures.
            case "puzzle_bus":
                levelData.requiredChickens = 53 * 10;
                levelData.requiredPuzzlesCompleted = 12;
                break;
            case "puzzle_cogwheel":
                levelData.requiredChickens = 53 * 10;
                levelData.requiredPuzzlesCompleted = 12;
                break;
            case "puzzle11_party":
                levelData.requiredChickens = 78 * 10;
                levelData.requiredPuzzlesCompleted = 12;
                break;
            case "puzzle_rockstar":
                levelData.requiredChickens = 78 * 10;
                levelData.requiredPuzzlesCompleted = 12;
                break;
            case "puzzle98_medieval":
                levelData.requiredChickens = 78 * 10;
                levelData.requiredPuzzlesCompleted = 12;
                break;
            case "puzzle_archery":
                levelData.requiredChickens = 94 * 10;
                levelData.requiredPuzzlesCompleted = 18;
                break;
            case "puzzle13_infantsprogress":
                levelData.requiredChickens = 94 * 10;
                levelData.requiredPuzzlesCompleted = 18;
                break;
            case "puzzle_moonhammer":
                levelData.requiredChickens = 94 * 10;
                levelData.requiredPuzzlesCompleted = 18;
                break;
            case "puzzle_pets":
                levelData.requiredChickens = 108 * 10;
                levelData.requiredPuzzlesCompleted = 18;
                break;
            case "puzzle68_threedoor":
                levelData.requiredChickens = 108 * 10;
                levelData.requiredPuzzlesCompleted = 18;
                break;
            // Puzzle counts are set one level at a time, not worked out from the tier. Within the
            // 1080-creature tier (108 * 10) the values are 18, 18, 53 and 23. Sorting levels by
            // one threshold therefore does not sort them by the other.
            case "puzzle_primarycolours":
                levelData.requiredChickens = 108 * 10;
                levelData.requiredPuzzlesCompleted = 53;
                break;
            case "puzzle_vertigo":
                levelData.requiredChickens = 108 * 10;
                levelData.requiredPuzzlesCompleted = 23;
                break;
            case "puzzle_threehares":
                levelData.requiredChickens = 130 * 10;
                levelData.requiredPuzzlesCompleted = 23;
                break;
            case "puzzle80_dividedfarm":
                levelData.requiredChickens = 130 * 10;
                levelData.requiredPuzzlesCompleted = 23;
                break;
            case "puzzle_bee":
                levelData.requiredChickens = 130 * 10;
                levelData.requiredPuzzlesCompleted = 23;
                break;
            case "puzzle_threejugs":
                levelData.requiredChickens = 143 * 10;
                levelData.requiredPuzzlesCompleted = 28;
                break;
            case "puzzle_theballoon":
                levelData.requiredChickens = 143 * 10;
                levelData.requiredPuzzlesCompleted = 28;
                break;
            case "puzzle_fourpubs":
                levelData.requiredChickens = 143 * 10;
                levelData.requiredPuzzlesCompleted = 28;
                break;
            case "puzzle_prison":
                levelData.requiredChickens = 154 * 10;
                levelData.requiredPuzzlesCompleted = 28;
                break;
            case "puzzle_cuckooclock":
                levelData.requiredChickens = 154 * 10;
                levelData.requiredPuzzlesCompleted = 28;
                break;
            case "puzzle_roadtrip":
                levelData.requiredChickens = 154 * 10;
                levelData.requiredPuzzlesCompleted = 33;
                break;
            case "puzzle20_romeojuliet":
                levelData.requiredChickens = 154 * 10;
                levelData.requiredPuzzlesCompleted = 33;
                break;
            case "puzzle_monkeyandcoconuts":
                levelData.requiredChickens = 170 * 10;
                levelData.requiredPuzzlesCompleted = 33;
                break;
            case "puzzle_paris":
                levelData.requiredChickens = 170 * 10;
                levelData.requiredPuzzlesCompleted = 33;
                break;
            // puzzle_unicorn stays at 170 * 10 = 1700 creatures but asks for 53 puzzles, while the
            // levels beside it in that tier ask for 33.
            case "puzzle_unicorn":
                levelData.requiredChickens = 170 * 10;
                levelData.requiredPuzzlesCompleted = 53;
                break;
            case "puzzle28_trenchfootball":
                // 189 * 10 = 1890 creatures, plus 38 puzzles.
                levelData.requiredChickens = 189 * 10;
                levelData.requiredPuzzlesCompleted = 38;
                break;
            case "puzzle_theaeroplane":
                levelData.requiredChickens = 189 * 10;
                levelData.requiredPuzzlesCompleted = 38;
                break;
            case "puzzle05_quinties":
                levelData.requiredChickens = 189 * 10;
                levelData.requiredPuzzlesCompleted = 38;
                break;
            // puzzle77_centaurs shares the 1890-creature tier with the three levels above it but
            // needs 33 puzzles rather than their 38.
            case "puzzle77_centaurs":
                levelData.requiredChickens = 189 * 10;
                levelData.requiredPuzzlesCompleted = 33;
                break;
            // From this point puzzle counts vary widely within a tier. The 2040-creature tier (204
            // * 10) asks for 58, 53 and 43 in turn.
            case "puzzle_theredhead":
                levelData.requiredChickens = 204 * 10;
                levelData.requiredPuzzlesCompleted = 58;
                break;
            case "puzzle_mountaingoat":
                levelData.requiredChickens = 204 * 10;
                levelData.requiredPuzzlesCompleted = 53;
                break;
            case "puzzle_thekiller":
                levelData.requiredChickens = 204 * 10;
                levelData.requiredPuzzlesCompleted = 43;
                break;
            case "puzzle29_potofgold":
                levelData.requiredChickens = 216 * 10;
                levelData.requiredPuzzlesCompleted = 43;
                break;
            case "puzzle95_mineshaft":
                levelData.requiredChickens = 216 * 10;
                levelData.requiredPuzzlesCompleted = 63;
                break;
            case "puzzle_17horses":
                levelData.requiredChickens = 216 * 10;
                levelData.requiredPuzzlesCompleted = 43;
                break;
            case "puzzle_antnest":
                levelData.requiredChickens = 230 * 10;
                levelData.requiredPuzzlesCompleted = 48;
                break;
            case "puzzle_icecube":
                levelData.requiredChickens = 230 * 10;
                levelData.requiredPuzzlesCompleted = 48;
                break;
            case "puzzle_getmygoat":
                levelData.requiredChickens = 230 * 10;
                levelData.requiredPuzzlesCompleted = 48;
                break;
            case "puzzle_flamingo":
                levelData.requiredChickens = 230 * 10;
                levelData.requiredPuzzlesCompleted = 68;
                break;
            case "puzzle16_ancientgreek":
                levelData.requiredChickens = 256 * 10;
                levelData.requiredPuzzlesCompleted = 48;
                break;
            case "puzzle_roundtable":
                levelData.requiredChickens = 256 * 10;
                levelData.requiredPuzzlesCompleted = 63;
                break;
            case "puzzle_bicycletour":
                levelData.requiredChickens = 256 * 10;
                levelData.requiredPuzzlesCompleted = 43;
                break;
            case "puzzle_frogpond":
                levelData.requiredChickens = 270 * 10;
                levelData.requiredPuzzlesCompleted = 48;
                break;
            case "puzzle_sunkentreasure":
                levelData.requiredChickens = 270 * 10;
                levelData.requiredPuzzlesCompleted = 53;
                break;
            // puzzle69_fourdoor asks for 2700 creatures but only 23 puzzles. That is below every
            // puzzle count set from here to the end of the named cases.
            case "puzzle69_fourdoor":
                levelData.requiredChickens = 270 * 10;
                levelData.requiredPuzzlesCompleted = 23;
                break;
            case "puzzle_spyphone":
                levelData.requiredChickens = 281 * 10;
                levelData.requiredPuzzlesCompleted = 58;
                break;
            case "puzzle_climbingmonkey":
                levelData.requiredChickens = 281 * 10;
                levelData.requiredPuzzlesCompleted = 68;
                break;
            case "puzzle_threecards":
                levelData.requiredChickens = 281 * 10;
                levelData.requiredPuzzlesCompleted = 58;
                break;
            case "puzzle_klondike":
                levelData.requiredChickens = 281 * 10;
                levelData.requiredPuzzlesCompleted = 38;
                break;
            case "puzzle_readinginbed":
                levelData.requiredChickens = 298 * 10;
                levelData.requiredPuzzlesCompleted = 58;
                break;
            case "puzzle97_japaneseprincess":
                levelData.requiredChickens = 298 * 10;
                levelData.requiredPuzzlesCompleted = 63;
                break;
            case "puzzle76_cannibals":
                levelData.requiredChickens = 298 * 10;
                levelData.requiredPuzzlesCompleted = 63;
                break;
            // In the 3100-creature tier (310 * 10) the puzzle counts run 43, 63 and 53, so the
            // middle level is the hardest to unlock by puzzles.
            case "puzzle_crackthesafe":
                levelData.requiredChickens = 310 * 10;
                levelData.requiredPuzzlesCompleted = 43;
                break;
            case "puzzle_spotthedog":
                levelData.requiredChickens = 310 * 10;
                levelData.requiredPuzzlesCompleted = 63;
                break;
            case "puzzle_aquarium":
                levelData.requiredChickens = 310 * 10;
                levelData.requiredPuzzlesCompleted = 53;
                break;
            case "puzzle_dinnerparty":
                levelData.requiredChickens = 327 * 10;
                levelData.requiredPuzzlesCompleted = 68;
                break;
            case "puzzle09_trainofthought":
                levelData.requiredChickens = 327 * 10;
                levelData.requiredPuzzlesCompleted = 68;
                break;
            case "puzzle_impossible_triangle":
                levelData.requiredChickens = 327 * 10;
                levelData.requiredPuzzlesCompleted = 68;
                break;
            case "puzzle_thewaterjet":
                levelData.requiredChickens = 340 * 10;
                levelData.requiredPuzzlesCompleted = 58;
                break;
            // puzzle84_fouroaks pairs the 3400-creature tier with 38 puzzles, while the other two
            // levels in the tier ask for 58 and 68.
            case "puzzle84_fouroaks":
                levelData.requiredChickens = 340 * 10;
                levelData.requiredPuzzlesCompleted = 38;
                break;
            case "puzzle30_monkeyandbananas":
                levelData.requiredChickens = 340 * 10;
                levelData.requiredPuzzlesCompleted = 68;
                break;
            // puzzle_vortex is the highest named tier at 500 * 10 = 5000 creatures with 68
            // puzzles. That is a jump of 1600 over the 3400-creature tier just above. 68 is also
            // the largest puzzle count given to any named level.
            case "puzzle_vortex":
                levelData.requiredChickens = 500 * 10;
                levelData.requiredPuzzlesCompleted = 68;
                break;
            // This branch handles any ID not listed, including null or a misspelt one. Such an ID
            // gets 5000 * 10 = 50000 creatures and 100 puzzles, ten times the top named creature
            // count and above the named maximum of 68 puzzles. A new level must be added as its
            // own case, or it falls into this branch with these values.
            default:
                levelData.requiredChickens = 5000 * 10;
                levelData.requiredPuzzlesCompleted = 100;
                break;
        }
    }

    void Update()
    {
        
    }
}
