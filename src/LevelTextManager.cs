/*
 * Supplies the text shown for each puzzle level: a static lookup fills a GameManager.LevelData
 * record, passed by reference, with the strings for the level named by its currentLevelID. The
 * caller sets currentLevelID, calls GetLevelData, then reads the name, description, aim, history,
 * success, failure, explaination, text-size and medal fields back from the same record. Each level
 * overwrites only the fields it lists, so any field it skips keeps whatever the record already
 * held. An ID that matches no level falls to a default that writes marker strings into four
 * fields. The Start and Update methods have empty bodies, so the component keeps no state.
 */
using UnityEngine;

/// <summary>
/// Derives from MonoBehaviour so it can be attached to a GameObject. The lookup is static and reads
/// no instance fields, so callers can use it without finding or creating an instance of this
/// component.
/// </summary>
public class LevelTextManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Because the parameter is passed by ref, the assignments land in the caller's own variable
	/// even if LevelData is a value type. Nothing is returned, and the only field read is
	/// currentLevelID. Call it after setting that ID. Calling it again with a different ID replaces
	/// only the fields the new case writes, so name, history, sizes or answer text from the level
	/// loaded before can survive in the fields the new case leaves alone.
	/// </summary>
	public static void GetLevelData(ref GameManager.LevelData levelData)
	{
		// Labels are matched by exact string equality, so 'Puzzle_kangaroo' or 'puzzle_kangaroo '
		// with a trailing space miss every label and take the default. A null ID also goes to
		// default, because a C# string switch without a null label sends null there. Labels are
		// level IDs, not display names: 'puzzle26_thequery' yields SPIRAL and 'puzzle_paris'
		// yields TRAVEL. Renaming currentLevelName therefore never affects lookup, but changing a
		// label sends that level to the default. Each named case sets currentLevelName, ends with
		// break and writes no field twice, so the order of assignments inside a case does not
		// matter.
		switch (levelData.currentLevelID)
		{
		// Elephant Puzzle
		case	"puzzle08_elephant":			
			// Sets description, name, history, aim and success only. failure and explaination are
			// not written, so after a call for this ID they hold whatever the record carried in.
			// Like most descriptions below, this one embeds a single '\n' to split it over two
			// lines.
			levelData.description = "Here's a puzzle that's HUGELY clever! \nJust move one piece to make the elephant run!";
			levelData.currentLevelName = "ELEPHANT";
			// Paragraphs inside a history literal are separated with '\n\n'. This string also ends
			// with two line breaks, so it finishes on blank lines.
			levelData.history = "The Elephant Puzzle was invented by Sam Loyd in the 1850's when he was just a child. He would go on to become the most remarkable puzzle inventor who ever lived and a unique genius.\n\nSam Loyd was born in Philadelphia, U.S.A. in 1841. He was the youngest of eight children. His father was a wealthy financier and his mother was a cousin of the famous painter John Singer Sargent. \n\nA precocious child, his early talents included puzzle invention, chess, mimicry, magic tricks and ventriloquism. It is said he could imitate anything from animals to musical instruments.\n\nThis collection features many of Sam Loyd's very greatest puzzles and we will tell you more about this extraordinary talent as we get to them...\n\n";
			levelData.aim = "Just make the elephant run!";
			// The ##CHICKENREWARD## token is left in the string as literal text. This method does
			// no substitution, so the token reaches the caller unchanged, and the same holds for
			// every success string below that contains it.
			levelData.success = "CONGRATULATIONS!\n\nI knew you could do it!\n\nYou have won ##CHICKENREWARD## chickens!\n\nNow what would you like to do?\n";
			break;

		// Submarine
		case	"puzzle79_submarine":			
			// Writes the five fields most puzzle cases share: name, description, aim, history and
			// success, with no failure. The success literal matches the elephant's word for word,
			// including its trailing '\n'.
			levelData.currentLevelName = "SUBMARINE";
			levelData.description = "Here's a deep puzzle! Just move the captain to the\nfront of the submarine!";
			levelData.aim = "Just move the captain on the red disc to the front of the submarine!";
			// The history is one long literal with a single '\n\n' break after its opening
			// sentence. Edits to such text must keep escaped characters like '\n' intact, because
			// the whole paragraph is one C# string.
			levelData.history = "This puzzle was originally called 'Nine Men in a Trench' and was invented by Henry Dudeney - England's greatest puzzle inventor. \n\nDudeney was born in Sussex in 1857. By the time he was 9 he was composing chess problems which were being published in the local newspaper. Although he only had a basic education he was a remarkable self-taught mathematician, and he soon began to publish ingenious puzzles. In 1884  he married  a best-selling female novelist who helped make the family financially secure. In the 1890's he began collaborating with the famous American puzzle inventor Sam Loyd, but ceased all contact after Loyd stole some of his ideas. For twenty years had a successful column in the famous Strand Magazine. He died of throat cancer in 1930.";
			levelData.success = "CONGRATULATIONS!\n\nI knew you could do it!\n\nYou have won ##CHICKENREWARD## chickens!\n\nNow what would you like to do?\n";
			break;
	
		// Spiral
		case	"puzzle26_thequery":			
			// Same five fields as the submarine. Its success literal differs from the elephant's
			// only by an extra '\n' in 'Now what would you\nlike to do?', which splits that
			// closing question over two lines.
			levelData.currentLevelName = "SPIRAL";
			levelData.description = "Here's a tricky 3D dexterity puzzle. Just tilt your\ndevice to roll the ball to the top of the spiral hill!";
			levelData.aim = "Just tilt your device to roll the ball up the spiral path to the top of the 3D hill!";
			levelData.history = "Originally made of wood, glass and cardboard this tricky little gem was first published in about 1900 in London by R. Farmer and Son. It was called the 'Query' puzzle because the spiral hill was shaped like a question mark or query symbol with the ball entering at the bottom. R. Farmer and Son produced many clever rolling ball or 'dexterity' puzzles, as they are usually called, up until World War I.";
			levelData.success = "CONGRATULATIONS!\n\nI knew you could do it!\n\nYou have won ##CHICKENREWARD## chickens!\n\nNow what would you\nlike to do?\n";
			break;
	
		// Kangaroo		
		case	"puzzle_kangaroo":			
			// Same five fields. The aim states the target layout: four reds on the left and four
			// greys on the right, swapped from the start. The history wraps titles in <i>...</i>
			// tags, which stay in the string exactly as typed because this method does no markup
			// processing.
			levelData.currentLevelName = "KANGAROO";
			levelData.description = "This may drive you hopping crazy! Just hop the\nkangaroos over each other so they swap places.";
			levelData.aim = "Just touch the kangaroos to make them hop over each other until the red and grey kangaroos have swapped places - with the 4 reds on the left and the 4 greys on the right.";
			levelData.history = "This classic puzzle was first described by the French mathematician Edouard Lucas in 1891. \n\nLucas was born in 1842 in Amiens, France. During the Franco-Prussian War (1870-1871) he served as an artillery officer and afterwards became a professor of mathematics in Paris. He invented the famous <i>Tower of Hanoi</i> puzzle, featured later in this app as the <i>Pot of Gold</i> puzzle, and published the first description of the classic <i>Dots and Boxes</i> game. Lucas died in a freak accident. At a banquet a waiter dropped some crockery and a piece of broken plate cut his cheek. He died a few days later of a severe skin inflammation. Tragically he was only 49 years old.";
			levelData.success = "CONGRATULATIONS!\n\nI knew you could do it!\n\nYou have won ##CHICKENREWARD## chickens!\n\nNow what would you like to do?\n";
			break;
			
		// Wolf	
		case	"puzzle75_wolfgoatcabbage":			
			// Sets failure but not success, the reverse of the cases above. After a call for this
			// ID, success still holds whatever it held before.
			levelData.currentLevelName = "WOLF, GOAT & CABBAGE";
			levelData.description = "This classic is over 1,000 years old! How do you get\na wolf, a goat and a cabbage across a river?";
			levelData.aim = "A farmer has to get a wolf, a goat and a cabbage across a river in a boat that can only hold two items, one of which has to be him. He can't leave the wolf alone with the goat, or the goat alone with the cabbage! How does he do it?";
			levelData.history = " Very old variations of river crossing puzzles occur throughout Europe and Africa. There is a version from Zambia involving a leopard, a goat, a rat, and a basket of corn! A Liberian version involves a cheetah, a fowl and some rice. There are also Russian, Italian and Romanian versions. However, the earliest known description of this classic is in the 9th century medieval collection of mathematical problems <i>Propositiones ad Acuendos Juvenes</i> (Problems to Sharpen the Young). The text is attributed to Alcuin of York (735 – 804 CE), an Englishman who became a leading scholar at the Carolingian court in the 780s. This is the first of several wonderful river crossing puzzles in this collection.";
			// The failure text restates the two forbidden pairings from the aim, wolf with goat
			// and goat with cabbage, and adds that the rule applies on either bank.
			levelData.failure = "Oh no - you failed! \n\nYou can't leave the wolf alone with the goat, or the goat alone with the cabbage on either bank!\n\nDo you want to try this puzzle again or select another puzzle?";
			break;
		
		// Iron Ring
		case	"puzzle_ironring":			
			// Writes failure, success and explaination but no history, so history keeps its
			// previous value for this ID. The answer 'LARGER' appears in all three answer strings,
			// so changing the answer means editing each of them.
			levelData.currentLevelName = "IRON RING";
			levelData.description = "Here's a science puzzle that fools most people. If you\nheat an iron ring does the hole become smaller or larger?";
			// The aim says chickens are given only for a right first answer. The same warning
			// recurs in many of the science, logic and deduction aims below. This method keeps no
			// attempt count and no reward logic of its own; it only supplies the words.
			levelData.aim = "Here's a classic science puzzle coming up - but think carefully before you answer because I'll only give you chickens if you get it right the first time!";
			levelData.failure = "Oh no, you got it wrong! \n\nI'm afraid I can't give you any chickens for this one...\n\nThe correct answer was 'LARGER'! When you heat the metal lid of a jar under hot water to loosen it, it loosens because the hole in the lid gets larger. Similarly opticians get the lenses out of glasses by heating the metal frames until the lenses drop out. \nWhen a metal object expands it simply scales up and gets larger in every way!";
			levelData.success = "Congratulations, you got it right! You win ##CHICKENREWARD## more chickens! Of course the correct answer was 'LARGER'!\nWhen you heat the metal lid of a jar under hot water to loosen it, it loosens because the hole in the lid gets larger. Similarly opticians get the lenses out of glasses by heating the metal frames until the lenses drop out. \nWhen a metal object expands it simply scales up and gets larger in every way!\n\nOf course you knew all that!";
			// explaination carries the reasoning on its own, without the win or loss wording
			// wrapped around it in the success and failure strings. Unlike those two, it has no
			// '\n' before the closing sentence.
			levelData.explaination = "The correct answer was 'LARGER'! When you heat the metal lid of a jar under hot water to loosen it, it loosens because the hole in the lid gets larger. Similarly opticians get the lenses out of glasses by heating the metal frames until the lenses drop out. When a metal object expands it simply scales up and gets larger in every way!";
			break;

		// 14 / 15 Puzzle
		case	"puzzle_new1415":			
			// Sets name, description, aim, history, failure and success. This failure literal,
			// about running out of time, is repeated word for word for the unicorn, primary
			// colours, flamingo and vortex IDs.
			levelData.currentLevelName = "NEW 14/15";
			levelData.description = "Our version of one of the most famous puzzles of all\ntime. Just put the numbers 1 to 15 in order!";
			// The aim lists three difficulty tiers. Read as written, solving EASY, then MEDIUM,
			// then HARD promises 30, then 40 more, then 70 more chickens, 140 in all. The same
			// 30/40/70 figures appear in the cog wheel, flamingo, vortex, unicorn and primary
			// colours aims, so if those figures change they must be edited in each literal.
			levelData.aim = "Just get the numbers 1 to 15 in order. When you slide a column up the number at the top appears at the bottom, and visa versa. When you slide a row to the right the number on the right appears at the left, and visa versa. \n\nSolve it on:\nEASY for 30 chickens.\nMEDIUM for 40 more chickens.\nHARD for 70 more chickens.";
			// Quotation marks inside the history are written as \" so that the literal can hold
			// them without ending the string.
			levelData.history = "The original 14 15 puzzle was a wooden sliding block puzzle in which all the numbers were in order, except the 14 and 15 were in swapped positions. The aim was to get all the numbers in order. It became a huge craze in the 1880s with tens of millions of units sold. In the 1890's the puzzle inventor Sam Loyd offered US$1,000 to the first person that could solve it - a vast amount of money in those days - and \"drove the entire world crazy!\" Countless people wasted months trying to win the money, shopkeepers forgot to open their shops, men lost their jobs, people got divorced! Nobody realized the puzzle was impossible until finally a mathematician proved it could not be done and the craze ended. Although the original has no solutions our new 14 15 puzzle can be solved - we assure you!";
			levelData.failure = "Oh no, you ran out of time - better luck next time!\n\nDo you want to try this puzzle again or choose another puzzle?";
			// This success puts '\n' straight after 'I knew you could do it!' rather than '\n\n'.
			// It is a one-off literal and is not shared with any other ID.
			levelData.success = "CONGRATULATIONS! You're a genius! \nI knew you could do it!\n\nYou have won ##CHICKENREWARD## CHICKENS!\nNow what do you want to do?";
			break;
	
		// Eight Mice	
		case	"puzzle17_mouse":			
			// Sets the five shared fields: name, description, history, aim and success, with no
			// failure. The aim adds a condition beyond the classic row, column and diagonal rule:
			// no mouse may share a tile with the cat.
			levelData.currentLevelName = "8 MICE";
			levelData.description = "Just place 8 mice on a checkered floor so that no \ntwo mice are in the same row, column or diagonal!";
			levelData.history = "This puzzle is based on the famous \"problem of the eight queens\" proposed by German chess expert Max Bezzel in 1848 - namely how do you place eight queens on a chess board so that none of them are attacking each other? This means that no two queens can be in the same row, column or diagonal. It was soon shown that with rotations and reflections there are ninety two solutions. However, our version of this classic has only one solution. It is based on an ingenious variation published in 1898 called the <i>Havana Harbour Puzzle</i> in which you have to safely anchor eight warships in Havana harbour!";
			levelData.aim = "Just place eight mice on the black tiles of a checkered kitchen floor so that no two mice are in the same row, column, or diagonal - and no mouse is on the same tile as the cat!";
			levelData.success = "CONGRATULATIONS! You're cleverer than I thought!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			break;
	
		// Hotel
		case	"puzzle_thehotel":			
			// Has no history assignment, so history carries over from before the call. Sets
			// failure, success and explaination, and states the answer in both success and
			// explaination. The aim tells the player to press 'Done', where the later typed-answer
			// aims say 'RETURN'.
			levelData.currentLevelName = "HOTEL";
			levelData.description = "Here's our first lateral thinking puzzle! You'll need\nto think outside the square to solve this one...";
			levelData.aim = "Here's a lateral thinking puzzle - you'll need to think outside the square to solve this one! Just type in your answer and touch 'Done' on the keyboard. To win you have to type in one of the correct key words...";
			levelData.success = "Congratulations, you got it right! I knew you were clever!\n\nOf course he was playing Monopoly!\n\nHere you go - you win ##CHICKENREWARD## chickens!";
			levelData.failure = "That's not right I'm afraid!\n\nDon't worry though - \nyou can try this puzzle any number of times!";
			// Single quotes such as 'dog' and 'car' need no escaping inside a double-quoted C#
			// literal. Only double quotes and backslashes do.
			levelData.explaination = "Of course he was playing the board game Monopoly! The 'dog' and 'car' were just tokens on the board. When the man rolled the dice and had to move his token car onto a property on which another player had a plastic 'hotel' it sent him bankrupt and out of the game!";
			break;

		// Trick Donkeys
		case	"puzzle01_donkey":			
			// Sets name, description, history, aim and worldGreatestPuzzleDescription, but neither
			// success nor failure, so both keep their prior values. The display name JOCKEY shares
			// no word with the ID 'puzzle01_donkey', which shows that the two are independent.
			levelData.currentLevelName = "JOCKEY";
			levelData.description = "One of the most famous puzzles of all time!\nJust put the riders on the horses - if you can!";
			levelData.history = "This brilliant puzzle was yet another creation of America's greatest puzzle inventor Sam Loyd. By the time Sam was 16 he was already America's leading creator of chess problems, and was ranked 15th in the world as a player at one stage. He invented the 'Trick Donkeys' puzzle when he was just 17 in 1858. He received $10,000 for it - a huge sum in those days. The famous circus showman P.T. Barnum used it as a promotional tool and bought great quantities each month to distribute before his show. It has been estimated that over one billion copies of this puzzle have since been produced. It was Sam's first taste of fame and fortune! ";
			levelData.aim = "Just re-arrange the three pieces to put both riders the right way up on the donkeys, without the donkeys touching each other! You can rotate any piece with two fingers...";
			// worldGreatestPuzzleDescription is written for fifteen IDs, each in the form 'Gold
			// Medal Winner – My pick for the greatest ... ever invented! Can you solve it?' with a
			// category word; the party ID uses none. The dash is an en dash character, not a
			// hyphen, so text searches for these strings must use that character.
			levelData.worldGreatestPuzzleDescription = "Gold Medal Winner – My pick for the greatest picture puzzle ever invented! Can you solve it?";
			break;
		
		// Pig Pen
		case	"puzzle35_pigpen":			
			// Sets only name, description, history and aim. success, failure and explaination all
			// carry over from the record's earlier state. The shark and pony IDs use the same
			// four-field pattern.
			levelData.currentLevelName = "PIG PEN";
			levelData.description = "This one's pretty easy but very cute! Just get\nthe pink pig to the water trough at the top of the screen!";
			levelData.history = "What we have called the Pig Pen puzzle was originally published in 1885 as <i>L'Evasion Difficile</i> by Jeux et Jouets Francais of France, and as <i>The Teaser</i> by Feltham & Co. of London, England. ";
			levelData.aim = "Just get the pink pig to the water trough at the top, so it can have a drink!";
			break;
		
		// Shark
		case	"puzzle_shark":			
			// Four fields again, with no success or failure. The aim spells out the move rule:
			// jump onto an empty spot beyond the shark being eaten, and tap the landing spot when
			// more than one is possible.
			levelData.currentLevelName = "SHARK";
			levelData.description = "Here's one with bite! Jump a shark over another shark to eat it - until there's just one left in the middle!";
			levelData.history = "This puzzle is one of many peg-solitaire puzzles. Our version is based on the 'Triangle Puzzle board' invented in 1891 by American Herbert smith. Peg solitaire puzzles date back to the French court of Louis XIV. The earliest known depiction is a 1697 engraving of the Princess of Soubise playing the puzzle. That same year the French literary magazine <i>Mercure Galant</i> featured a description of the board, rules and sample problems. Overall it seems reasonable to assume that the puzzle was already fashionable by this time, but its exact origin has not yet been determined.";
			levelData.aim = "The aim is to leave just one shark left on the middle spot. Touch a shark to make it jump over another shark and eat it! There must be an empty spot on the other side of the shark you are jumping over. If your shark can jump onto more than one spot, just touch the spot you want.";
			break;
		
		// Pony
		case	"puzzle_pony":			
			// Four fields. Like the donkey and three-hares aims, this aim tells the player that a
			// piece can be rotated with two fingers.
			levelData.currentLevelName = "PONY";
			levelData.description = "Here's another classic. Just re-arrange the pieces\nthat make up an ugly pony to create a perfect horse!";
			levelData.history = "The Pony Puzzle is yet another classic by Sam Loyd, America's greatest puzzle inventor. In this case the idea was inspired by a trip to England where he saw the famous White Horse Monument on Uffington Hill in Berkshire. This is a colossal figure of a horse dug into the hill dating back to the late bronze age. A fellow traveller suggested that a puzzle might be created from such a landmark - and in just a few minutes Loyd had created this ingenious idea that soon rivalled the popularity of his famous Trick Donkeys Puzzle.";
			levelData.aim = "Just re-arrange the three pieces that make up this ugly pony silhouette to create a perfect horse! With two fingers you can rotate any piece...";
			break;
	
		// Box of Bees
		case	"puzzle_thebee":			
			// No history. Writes failure, success and explaination, each giving the answer 'THE
			// SAME'. The aim is broken with '\n' every few words, unlike the single-line aim of
			// the iron ring.
			levelData.currentLevelName = "BOX OF BEES";
			levelData.description = "If a closed box full of bees is shaken so they all\nbecome airborne does the box become lighter?";
			levelData.aim = "Here's another baffling \nscience puzzle coming up - \nbut think carefully because \nI'll only give you chickens if \nyou get it right the first \ntime!";
			levelData.failure = "Oh no, you got it wrong - I'm so disappointed! I'm afraid I just can't give you any chickens for this one...\n\nThe correct answer was 'THE SAME'! Newton's third law of motion states that for every action there is an equal and opposite reaction. Now imagine that instead of bees there is a small rocket inside the closed box trying to take off. \nThe nose of the rocket will push upwards on the top of the box exactly as much as the thrust from the rocket will push down on the bottom of the box, so the overall closed box will not even get lighter, let alone fly. Similarly, the downward thrust of the bees' wings will push down on the box making the overall closed system weigh the same even though the bees are airborne.\n\nBetter luck with the next puzzle!";
			levelData.success = "Congratulations, you got it right! \n\nI knew you were clever! Of course the correct answer was 'THE SAME'! Newton's third law of motion states that for every action there is an equal and opposite reaction. Now imagine that instead of beesthere is a small rocket inside the closed box trying to take off. The nose of the rocket will push upwards on the top of the box exactly as much as the thrust from the rocket will push down on the bottom of the box, so the overall closed box will not even get lighter, let alone fly. Similarly, the downward thrust of the bees' wings will push down on the box making the overall closed system weigh the same even though the bees are airborne.\n\nHere you go - you win ##CHICKENREWARD## more \nchickens!";
			levelData.explaination = "The correct answer was 'THE SAME'! Newton's third law of motion states that for every action there is an equal and opposite reaction. Now imagine that instead of bees there is a small rocket inside the closed box trying to take off. The nose of the rocket will push upwards on the top of the box exactly as much as the thrust from the rocket will push down on the bottom of the box, so the overall closed box will not even get lighter, let alone fly. Similarly, the downward thrust of the bees' wings will push down on the box making the overall closed system weigh the same even though the bees are airborne.";
			break;
		
		// Fifteen Puzzle
		case	"puzzle15_circus":			
			// Sets name, description, aim, history and the medal string, with no success or
			// failure. The aim is wrapped by hand with '\n' after every few words.
			levelData.currentLevelName = "CIRCUS";
			levelData.description = "Here's one of the best sliding block puzzles ever\ninvented. Just help the elephant escape from the circus!";
			levelData.aim = "Just get the elephant out of \nthe circus. The only escape \nis at the bottom and you'll \nhave to get the lion out of \nthe way first!";
			levelData.history = "This famous puzzle was patented in the UK in 1932 by J. H. Fleming. However, it may have been available earlier in France under the name <i>L'Ane Rouge</i> (the red donkey) featuring a donkey trying to escape a maze of fences to get to its carrots. It has since appeared under many names in countries all over the world. In Japan it is known as <i>Hakoiri Musume</i> (Daughter in the Box) featuring an innocent young girl trapped in a building. In China it is called <i>Huarong Dao</i> featuring the famous warlord Cao Cao trying to escape through Huarong trail. For fun we have given it a circus theme. ";
			levelData.worldGreatestPuzzleDescription = "Gold Medal Winner – My pick for the greatest sliding block puzzle ever invented! Can you solve it?";
			break;

		// Bus
		case	"puzzle_bus":			
			// No history. failure, success and explaination each carry the same chain of
			// reasoning: the flag fixes which side traffic drives on, and then the hidden door
			// fixes the direction. All three must be kept in step if the answer text changes.
			levelData.currentLevelName = "BUS";
			levelData.description = "Here's one where you don't seem to be given enough\ninformation - just figure out which way a bus is going!";
			levelData.aim = "Just figure out which way \nthe bus is moving - even \nthough you don't seem to \nbe given any clues! Think \ncarefully before you \nanswer because I'll only \ngive you the chickens if \nyou get it right the first \ntime!";
			// The failure puts the reasoning after the 'no chickens' lines, and success puts it
			// before the reward line. The reasoning block itself is repeated in both.
			levelData.failure = "Oh no, that's not right! I'm afraid \nI can't give you any chickens! \nYou see, the US flag tells us that this bus is in America where they drive on the right side of the road. This means that the bus is either driving towards the tree on the FAR side of the road from us, OR driving towards the flag on the side NEAREST us. \n\nNow, all over the world buses have their door on the curb side. \nIf the bus was driving towards the flag on the NEAR side of the road to us we would see its door - but we don't. So the bus must be driving TOWARDS THE TREE on the FAR side of the road with its door hidden from our view!";
			levelData.success = "Congratulations, you got it right! \nI knew you were clever!\nOf course, the US flag tells us that this bus is in America where they drive on the right side of the road. This means that the bus is either driving towards the tree on the FAR side of the road from us, OR driving towards the flag on the side NEAREST us.\n\nNow, all over the world buses have their door on the curb side. If the bus was driving towards the flag on the NEAR side of the road to us we would see its door - but we don't. So the bus must be driving TOWARDS THE TREE on the FAR side of the road with its door hidden from our view! \nHere are your ##CHICKENREWARD## chickens!";
			levelData.explaination = "The US flag tells us that this bus is in America where they drive on the right side of the road. This means that the bus is either driving towards the tree on the FAR side of the road from us, OR driving towards the flag on the side NEAREST us.\n\nNow, all over the world buses have their door on the curb side. If the bus was driving towards the flag on the NEAR side of the road to us we would see its door - but we don't. So the bus must be driving TOWARDS THE TREE on the FAR side of the road with its door hidden from our view!";
			break;
			
		// Cog Wheel		
		case	"puzzle_cogwheel":			
			// Sets name, description, aim, history and the medal string, with no success or
			// failure, so both carry over. The aim holds the 30/40/70 reward tiers noted above.
			levelData.currentLevelName = "COG WHEEL";
			levelData.description = "Just tilt your device to get a ball in every cog - \nwith black and white balls in alternating cogs!";
			levelData.aim = "Just tilt your device to get a ball in every cog - with gold and white balls in alternating cogs! \n\nSolve it on:\nEASY for 30 chickens.\nMEDIUM for 40 more chickens. \nHARD for 70 more chickens!";
			levelData.history = "The <i>Cog Wheel puzzle</i> was originally produced out of wood and glass by R. Journet and Co. of London, England very early in the 20th century. Robert Journet started a toy shop in 1878 in Paddington and his father hand-made their first puzzles in the early 1890's. The business took off after 1918 when the company started to have success in the U.S.A. Robert died in the 1930's and his son Frederick took over the business. They were particulary famous for many innovative rolling ball dexterity puzzles which were popular with soldiers in both World War 1 and 2. ";
			levelData.worldGreatestPuzzleDescription = "Gold Medal Winner – My pick for the greatest rolling ball puzzle ever invented! Can you solve it?";
			break;

		// Party				
		case	"puzzle11_party":			
			// Sets six fields, among them the medal string. The aim frames the puzzle as 15 ladies
			// becoming 14 when the pieces are rearranged, with the player answering by tapping a
			// figure.
			levelData.currentLevelName = "PARTY";
			levelData.description = "The greatest puzzle ever invented! Just work out \nwho vanishes from the party - and how this trick is done!";
			levelData.success = "CONGRATULATIONS! \nI knew you could do it!\n\nYou have won ##CHICKENREWARDS## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			levelData.aim = "There are 15 ladies at a party - but when you rearrange the pieces suddenly there are just 14 left. Just tap whoever you think vanished!";
			levelData.history = "This may be the most brilliant puzzle ever conceived. As you might guess it was invented by the great Sam Loyd. In 1896 he was granted a patent for his astounding <i>'Get off the Earth'</i> puzzle. It featured 13 figures partly inside the rim of a cardboard disk and partly outside it. When you rotate the disk one of the figures vanishes - but which one? Over 10 million copies were sold during his lifetime. Indeed it was such a hit that Loyd designed another version of it in 1909 called <i>'Teddy and the Lion'</i> named after Theodore Roosevelt. This time rotating it converted a man into a lion! Since then many people have designed many clever versions of this amazing illusion. We hope you enjoy ours!";
			levelData.worldGreatestPuzzleDescription = "Gold Medal Winner – My pick for the greatest puzzle ever invented! Can you solve it?";
			break;

		// Rock Star
		case	"puzzle_rockstar":			
			// First of the typed-answer cases that share one aim literal: rock star, vertigo, road
			// trip, killer, sunken ship and reading in bed. A change to that wording must be
			// copied into each one. No history is set.
			levelData.currentLevelName = "ROCK STAR";
			levelData.aim = "Here's a lateral thinking puzzle - you'll need to think outside the square to solve this one! Just type in your answer and touch 'RETURN' on the keyboard. To win you have to type in one of the correct key words...";
			levelData.description = "Here's another baffling lateral thinking puzzle! \nWhy won't the rock stars sing?";
			// This failure literal is repeated word for word for the road trip and reading in bed
			// IDs. The vertigo, killer and sunken ship IDs use versions with extra '\n' breaks.
			levelData.failure = "That's not right I'm afraid! Don't worry though - you can try this puzzle any number of times!";
			levelData.success = "Congratulations!\nI knew you were clever!\n\nOf course the 'rock stars' are literally made of rock!\nThey are the four great American presidents carved out of Mount Rushmore 'to create a massive spectacle' attracting huge crowds.\n\nYou win ##CHICKENREWARD## chickens!";
			// explaination repeats the two answer sentences from success, without the
			// congratulation and reward lines.
			levelData.explaination = "The 'rock stars' are literally made of rock!\nThey are the four great American presidents carved out of Mount Rushmore 'to create a massive spectacle' attracting huge crowds.";
			break;
		
		// Medieval		
		case	"puzzle98_medieval":			
			// Five shared fields. The aim gives the controls: tap a knight, then tap grid lines to
			// colour them, and use the eraser to remove a line.
			levelData.currentLevelName = "MEDIEVAL";
			levelData.aim = "War has broken out and all 5 knights must return to their respective castles - but their paths home must never cross! To create a path tap a knight and then tap lines on the grid to change them to that knight's color. To delete any part of a path tap the eraser and then the line. ";
			levelData.history = "Route puzzles in which paths must not cross date back hundreds of years. Sam Loyd drew the simple classic to the right when he was just nine years old in 1850! Just draw a path from the house in the middle to the gate in the middle, a path from the house on the right to the left gate, and a path from the house on the left to the right gate - without any of them crossing! He later commercialized it as a promotional puzzle for fertilizer, as shown bottom right! Our puzzle also date from the 1800's. ";
			levelData.description = "Don't get cross playing this one! Just get all the \nknights back to their castles - without crossing paths!";
			// This success literal is shared word for word by the hospital, bee, four pubs and
			// prison IDs.
			levelData.success = "CONGRATULATIONS! \nThat's the right answer! \nI knew you could do it!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			break;

		// Archery
		case	"puzzle_archery":			
			// Five shared fields. Per the aim, the target is exactly 100 points, and the eraser
			// removes only the last arrow placed.
			levelData.currentLevelName = "ARCHERY";
			levelData.aim = "Can you score exactly 100 points on the target with as many arrows as you like? Just touch the target to place them! Touch the eraser to remove your last arrow.";
			levelData.history = "The Archery Puzzle is yet another gem by Sam Loyd, the greatest puzzle inventor of all time. Following Loyd's death in 1911 his son published 'Sam Loyd's Cyclopedia of 5000 Puzzles, tricks and Conundrums' in 1914. It is widely thought to be the most fabulous, original and exciting collection of puzzles ever created. The puzzles are richly illustrated. The Archery Puzzle as it was originally presented is shown below.";
			levelData.description = "You'll need sharp wits to solve this one! \nJust score exactly 100 points in an archery contest!";
			levelData.success = "CONGRATULATIONS! You're cleverer than I thought!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			break;
		
		// Hospital	
		case	"puzzle13_infantsprogress":			
			// Five shared fields. The history literal begins with a space and holds escaped quotes
			// around the quoted box text.
			levelData.currentLevelName = "HOSPITAL";
			levelData.aim = "Just get the sick child into the hospital from the top right corner, then through the hospital, and back out to health from the bottom right corner!";
			levelData.history = " This puzzle was originally called <i>The Infant's Progress Puzzle.</i> It was produced in 1920 for the Infants Hospital in Vincent Square, London. On the box it said \"PLEASE - Will you help the sick babies in the Infants Hospital...by sending 2/6 or as much as you can spare for this puzzle.\"";
			levelData.description = "Here's a reinvigorating puzzle! Just get the \nsick child through the hospital and back out to health!";
			levelData.success = "CONGRATULATIONS! \nThat's the right answer! \nI knew you could do it!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			break;
			
		// Hard Hammer Impact science problem		
		case	"puzzle_moonhammer":			
			// No history. failure, success and explaination all give the answer YES with the same
			// explanation about sound travelling through rock. failure and success are wrapped
			// with '\n', while explaination keeps most sentences on one line.
			levelData.currentLevelName = "LUNAR";
			levelData.aim = "Here's a classic science puzzle - but think carefully before you answer because I'll only give you chickens if you get it right the first time! I won't give you any hints either - all you need to do is think clearly!";
			levelData.description = "Here's a science puzzle that's out of this world - \nif you drop a hammer on the moon will it make a sound?";
			levelData.failure = "Oh no, you got it wrong! \nI'm afraid I can't give you any \nchickens for this one...\n\nThe correct answer was YES'! \nSound waves can travel through gas, liquid or solid matter. There is no air or liquid on the moon, but when the hammer hits the ground the sound of it hitting will be transmited through the rocks. Another astronaut would be able to hear it if they put their helmet against the ground! \n\nBetter luck with the next puzzle!";
			levelData.success = "Congratulations, you got it right! \nI knew you were clever!\n\nOf course the correct answer is YES'! \nSound waves can travel through gas, liquid or solid matter. There is no air or liquid on the moon, but when the hammer hits the ground the sound of it hitting will be transmited through the rocks. Another astronaut would be able to hear it if they put their helmet against the ground! \n\nHere you go - you win ##CHICKENREWARD## more chickens!";
			levelData.explaination = "The correct answer is YES'! \nSound waves can travel through gas, liquid or solid matter. There is no air or liquid on the moon, but when the hammer hits the ground the sound of it hitting will be transmited through the rocks. Another astronaut would be able to hear it if they put their helmet against the ground!";
			break;

		// Pets

		case	"puzzle_pets":	
			// Sets ten fields, including the medal string and both text sizes. All three answer
			// strings hold one derivation. As a check: from 2P = 3M, M = 2/3 P; then K = B + 2/3(K
			// + B), so 1/3 K = 5/3 B and K = 5B, the figure the failure text states first.
			levelData.currentLevelName = "PETS";
			levelData.aim = "Put the plates of pets on the scales to try to figure out how many birds weigh as much as one kitten! Think carefully before you answer because I'll only give you chickens if you get it right the first time! A pen and paper may help...";
			levelData.history = "Balance puzzles date back many hundreds of years. In 1624 French mathematician Claude Bachet posed a tricky weight puzzle in his book <i>Problemes Plaisants.</i> In the 1800's Sam Loyd created several witty balance puzzles, one of which is shown on the right. Balance puzzles can be written as simple equations and are an excellent illustration of why such equations must balance. They show the reality behind the maths.";
			levelData.description = "Here's a heavy puzzle! Put the pets on the scales to \nfigure out how many birds weigh as much as one kitten!";
			levelData.worldGreatestPuzzleDescription = "Gold Medal Winner – My pick for the greatest deduction puzzle ever invented! Can you solve it?";

			// failureTextSize is 19 and successTextSize is 20, one apart although the two bodies
			// share the derivation. IDs that do not set these sizes leave them at whatever the
			// record already held, so a level's size can depend on which level was loaded before
			// it.
			levelData.failureTextSize = 19;
			levelData.failure = "Oh, no you have got it wrong. \nOne kitten weighs the same as 5 birds!\nI can't give you any chickens! \nYou should have found that:\n\n1. The kitten (K) and the bird (B) \nweigh the same as the puppy (P): \nK + B = P\n2.  The kitten (K) weighs the same as the \nbird (B) and the mouse (M):   K = B + M \n3.  The two puppies (P) weight the same \nas the three mice (M):   2P = 3M \n From 3. we get:  M = 2/3 P \nSubstituting this into 2. we get:  \nK = B + 2/3 P\nNow substituting for the puppy from 1. \nwe get:  K = B + 2/3 (K + B) \nTherefore:  K = B + 2/3 K + 2/3 B \nSubtracting 2/3 kitten from both sides \nwe get:  1/3 K = 5/3 B \nMultiplying both sides by 3 gives us \nthe answer: KITTEN = 5 BIRDS \n";

			levelData.successTextSize = 20;
			levelData.success = "CONGRATULATIONS! \nI knew you could do it!\nYou have won ##CHICKENREWARD## CHICKENS!\n\nAs you know:\n1. The kitten (K) and the bird (B) \nweigh the same as the puppy (P): \nK + B = P\n2.  The kitten (K) weighs the same as the \nbird (B) and the mouse (M):   K = B + M \n3.  The two puppies (P) weight the same \nas the three mice (M):   2P = 3M \n From 3. we get:  M = 2/3 P \nSubstituting this into 2. we get:  \nK = B + 2/3 P\nNow substituting for the puppy from 1. \nwe get:  K = B + 2/3 (K + B) \nTherefore:  K = B + 2/3 K + 2/3 B \nSubtracting 2/3 kitten from both sides \nwe get:  1/3 K = 5/3 B \nMultiplying both sides by 3 gives us \nthe answer: KITTEN = 5 BIRDS \n";
			
			// explaination holds the derivation alone, starting at step 1 with no win or loss
			// preface.
			levelData.explaination = "1. The kitten (K) and the bird (B) \nweigh the same as the puppy (P): \nK + B = P\n2.  The kitten (K) weighs the same as the \nbird (B) and the mouse (M):   K = B + M \n3.  The two puppies (P) weight the same \nas the three mice (M):   2P = 3M \n From 3. we get:  M = 2/3 P \nSubstituting this into 2. we get:  \nK = B + 2/3 P\nNow substituting for the puppy from 1. \nwe get:  K = B + 2/3 (K + B) \nTherefore:  K = B + 2/3 K + 2/3 B \nSubtracting 2/3 kitten from both sides \nwe get:  1/3 K = 5/3 B \nMultiplying both sides by 3 gives us \nthe answer: KITTEN = 5 BIRDS \n";
			break;

		// Three Doors
		case	"puzzle68_threedoor":			
			// Nine fields, with both sizes set to 21. The answer is RED: treasure behind BLUE
			// would make the BLUE and RED statements true, behind GREEN the RED and GREEN ones,
			// and only behind RED is a single statement, GREEN's, true.
			levelData.currentLevelName = "THREE DOOR";
			levelData.aim = "Just figure out which of these three doors the treasure lies behind. Only one of the statements on the doors is true! Choose carefully because I will only give you chickens if you get it right the first time!";
			levelData.history = "This puzzle is a variation on the ancient Greek idea of trying to determine what is true and what is false using logic. It is a distant descendent of the famous 'Liar Paradox' first expressed in approx. 600 BCE by the philosopher Epimenides, of Crete, who said: \"All Cretans are liars.\" Much more recently Philip Jourdain (1879 – 1919), a British logician, invented the 'Card Paradox' shown on the right. By extension many ingenious puzzles have been invented - in which the truth actually can be determined!";
			levelData.description = "Here's a logic puzzle! Just figure out which \nof these three doors the treasure lies behind!";
			levelData.failureTextSize = 21;
			// failure and success are wrapped with '\n' every few words, while explaination
			// carries the same reasoning as one unbroken paragraph.
			levelData.failure = "Oh, no, you got it wrong! \nI'm sorry but I can't \ngive you any chickens!\nWe know that only one \nof the statements on \nthe doors is true. Therefore, \nthe treasure can't be \nbehind the BLUE door \nbecause this would make \ntwo statements true – \nnamely the statements \non the BLUE and RED doors. \nSimilarly, the treasure \ncan't be behind the \nGREEN door because \nthat would make two \nstatements true – those \non the RED and GREEN doors. \nThe treasure must be \nbehind the RED door \nbecause then only ONE \nstatement is true – namely \nthe statement on the GREEN door!";
			levelData.successTextSize = 21;
			levelData.success = "Yey, you got it right! \nHere are your ##CHICKENREWARD## chickens! \nWe know that only one \nof the statements on \nthe doors is true. Therefore, \nthe treasure can't be \nbehind the BLUE door \nbecause this would make \ntwo statements true – \nnamely the statements \non the BLUE and RED doors. \nSimilarly, the treasure \ncan't be behind the \nGREEN door because \nthat would make two \nstatements true – those \non the RED and GREEN doors. \nThe treasure must be \nbehind the RED door \nbecause then only ONE \nstatement is true – namely \nthe statement on the GREEN door!";
			levelData.explaination = "We know that only one of the statements on the doors is true. Therefore, the treasure can't be behind the BLUE door because this would make two statements true – namely the statements on the BLUE and RED doors. Similarly, the treasure can't be behind the GREEN door because that would make two statements true – those on the RED and GREEN doors. The treasure must be behind the RED door because then only ONE statement is true – namely the statement on the GREEN door!";
			break;

		// Four Doors
		case	"puzzle69_fourdoor":			
			// Nine fields, with both sizes set to 20. Elimination as written: BLUE makes two
			// statements true, RED two, GREEN three, and only WHITE leaves exactly one, RED's,
			// true. WHITE is the answer all three answer strings give.
			levelData.currentLevelName = "FOUR DOOR";
			levelData.aim = "Just figure out which of these four doors the treasure lies behind. Only one of the statements on the doors is true! Choose carefully because I will only give you chickens if you get it right the first time!";
			levelData.history = "Logic puzzles and nonsense were an obsession of Lewis Carroll, the author of Alice's Adventures in Wonderland. He did much to popularize them in his books such as Tangled Tales (1880) and The Game of Logic (1886). Mathematician Raymond M. Smullyan (1919 - ) later took logic puzzles to a whole new level with his many remarkable books such as To Mock a Mockingbird. These featured many 'knights and knaves' puzzles in which the knights always tell the truth and the knaves always lie.";
			levelData.description = "Another logic puzzle! Just figure out which of \nthese four doors the treasure lies behind!";
			levelData.failure = "Oh, no, you got it wrong! I'm sorry\nbut I can't give you any chickens! \nWe know that only one of the \nstatements on the doors is true. \nThe treasure can't be behind the \nBLUE door because that would \nmake two statements true – namely \nthe statements on the RED and \nWHITE doors. The treasure can't be \nbehind the RED door because that \nwould make two statements true – \nnamely the statements on the BLUE \nand WHITE doors. The treasure can't \nbe behind the GREEN door because \nthat would make three statements \ntrue – namely the statements on the \nBLUE, GREEN and WHITE doors. \nThe treasure must be behind the \nWHITE door because this would make \nonly one statement true – namely \nthe statement on the RED door! ";
			levelData.failureTextSize = 20;
			levelData.success = "Yay, you got it right! \nHere are your ##CHICKENREWARD## chickens!\nWe know that only one of the \nstatements on the doors is true. \nThe treasure can't be behind the \nBLUE door because that would \nmake two statements true – namely \nthe statements on the RED and \nWHITE doors. The treasure can't be \nbehind the RED door because that \nwould make two statements true – \nnamely the statements on the BLUE \nand WHITE doors. The treasure can't \nbe behind the GREEN door because \nthat would make three statements \ntrue – namely the statements on the \nBLUE, GREEN and WHITE doors. \nThe treasure must be behind the \nWHITE door because this would make \nonly one statement true – namely \nthe statement on the RED door! ";
			levelData.successTextSize = 20;
			// Unlike the other two answer strings, explaination keeps a single '\n' before its
			// final sentence.
			levelData.explaination = "We know that only one of the statements on the doors is true. The treasure can't be behind the BLUE door because that would make two statements true – namely the statements on the RED and WHITE doors. The treasure can't be behind the RED door because that would make two statements true – namely the statements on the BLUE and WHITE doors. The treasure can't be behind the GREEN door because that would make three statements true – namely the statements on the BLUE, GREEN and WHITE doors. \nThe treasure must be behind the WHITE door because this would make only one statement true – namely the statement on the RED door! ";
			break;

		// Vertigo
		case	"puzzle_vertigo":			
			// Sets the medal string and successTextSize 28, but no failureTextSize and no history,
			// so failure's size and history both carry over from before the call. The failure
			// literal is broken into short lines with '\n'.
			levelData.currentLevelName = "VERTIGO";
			levelData.aim = "Here's a lateral thinking puzzle - you'll need to think outside the square to solve this one! Just type in your answer and touch 'RETURN' on the keyboard. To win you have to type in one of the correct key words...";
			levelData.description = "Here's another baffling lateral thinking puzzle! \nWhy doesn't the man die from a fall?";
			levelData.worldGreatestPuzzleDescription = "Gold Medal Winner – My pick for the greatest lateral thinking puzzle ever invented! Can you solve it?";
			levelData.failure = "That's not right I'm \n afraid! Don't worry \nthough - you can \ntry this puzzle any \nnumber of times!";
			levelData.successTextSize = 28;
			levelData.success = "Congratulations, you got it! \n\nI knew you were clever! \nOf course the man was a window cleaner on the outside of the 80th floor of the skyscraper! \n\nSeeing a luxury apartment through the window he sucumbed to his greed and yankedopen the window to enter and rob the apartment.\n\nYou win ##CHICKENREWARD## chickens!";
			levelData.explaination = "Of course the man was a window cleaner on the outside of the 80th floor of the skyscraper! \n\nSeeing a luxury apartment through the window he sucumbed to his greed and yanked open the window to enter and rob the apartment.";
			break;

		// Threw Hares
		case	"puzzle_threehares":			
			// Five shared fields. The aim asks that each of three hares end up with two ears, with
			// cards rotatable by two fingers.
			levelData.currentLevelName = "THREE HARES";
			levelData.aim = "Just rearrange these three cards so all three hares have two ears each! With two fingers you can rotate any card...";
			levelData.history = "This puzzle is based on a mysterious ancient Chinese symbol that can also be found on numerous medieval German, English and French churches. The earliest known occurrences are in Buddhist cave temples in China, dated to the Sui dynasty (6th to 7th centuries CE). It is thought it may have been a symbol of peace. Possibly its use spread along the silk road to Europe where it may have been reinterpreted as a symbol of the holy trinity on Christian churches - although nobody knows for sure. It is also found on Mongol and Islamic artwork.";
			levelData.description = "Here's a picture puzzle based on an ancient \nChinese design. Just put two ears on every hare!";
			// Unlike most success literals here, this one ends with extra text after the reward
			// line about where the symbol appears, rather than with the 'next puzzle' sentence.
			levelData.success = "CONGRATULATIONS! That is the right answer! I knew you could do it!\n\nYou have won ##CHICKENREWARD## CHICKENS!\nFor your interest here is the symbol \nas it appears on a roof boss in the Church of St. Peter and Paul\nWissembourg, France; ca. 1300 CE.";
			break;

		// Divided Farm		
		case	"puzzle80_dividedfarm":			
			// Five shared fields. The aim requires two farms identical in size and shape, each
			// holding three horses.
			levelData.currentLevelName = "DIVIDED FARM";
			levelData.aim = "Two brothers, Bill and Ben, inherit their father's farm. Can you help them divide it into two smaller farms that are identical in size and shape? Each farm must also contain three horses! ";
			levelData.history = "This puzzle was featured in Martin Gardner's book My Best Mathematical and Logic Puzzles. It is just one of innumerable puzzles, paradoxes, magic tricks, scientific curiosities and mathematical recreations that he popularised. As the author the Mathematical Games column in the prestigious <i>Scientific American</i> magazine from 1956 to 1981 and over 100 books he introduced generations to such remarkable works as: the paradoxical art of M.C. Escher, Conway's Game of Life, Flexagons, Polyminoes, the Soma Cube and Penrose Tiling. He died in 2010 at the age of 95. ";
			levelData.description = "Here's a property puzzle! Just divide an odd farm\n into two smaller farms of identical size and shape!";
			levelData.success = "CONGRATULATIONS! \nYou're cleverer than I thought! \nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...\n";
			break;
						
		// Bee
		case	"puzzle_bee":			
			// Five shared fields. The aim says pieces cannot pass through the dark green walls,
			// and the history gives a 17-move solution length.
			levelData.currentLevelName = "BEE";
			levelData.aim = "Just get the petals past the bee to complete all four flowers! Beware: you can't move any pieces through the dark green walls! ";
			levelData.history = "This gem of a puzzle was originally called <i>Le Jeu des Quatre Coins</i> (The Game of Four Corners) in France and <i>The So Easy Puzzle</i> in England. It dates from around the 1920s and can be solved in 17 moves. It was made of cardboard with dyed ivory counters.";
			levelData.description = "Here's a puzzle with a sting in the tail! Just get \nthe petals past the bee to complete the four flowers!";
			levelData.success = "CONGRATULATIONS! \nThat's the right answer! \nI knew you could do it!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			break;
		
		// Three Jugs
		case	"puzzle_threejugs":			
			// Five shared fields. Capacities are 3, 5 and 8 pints with only the 8 full, and the
			// target is exactly 4 in any jug. One sequence, as amounts in the 3, 5 and 8 jugs:
			// 0,0,8 → 0,5,3 → 3,2,3 → 0,2,6 → 2,0,6 → 2,5,1 → 3,4,1, leaving 4 in the 5-pint jug.
			levelData.currentLevelName = "THREE JUGS";
			levelData.aim = "A bar man has three jugs that hold 3, 5 and 8 pints. The first two are empty but the 8 pint jug is full. By pouring from one jug to another can you make at least one jug contain exactly 4 pints? ";
			levelData.history = "This puzzle was first described in 1240 CE by an Abbot in Stade, near Hamburg in what is now Germany. In the 16th century it was published by a Venetian mathematician known as Tartaglia - 'The Stammerer' - because of the horrific wound he suffered to his mouth during a French attack when he was just 12. The puzzle remains popular to this day and was featured in the action movie Die Hard 3 starring Bruce Willis and Samuel L. Jackson.";
			levelData.description = "This medieval puzzle featured in the movie Die Hard 3! \nJust use three jugs to measure out four pints!";
			// This success literal is shared word for word by the centaurs, ancient Greek, frog
			// pond, aquarium, cannibals and mineshaft IDs.
			levelData.success = "CONGRATULATIONS! \nYou're smart! \nI knew you could do it!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			break;
		
		// The Balloon
		case	"puzzle_theballoon":			
			// No history, with both sizes set to 28. The answer 'BACKWARD' appears in failure,
			// success and explaination. This success string carries no ##CHICKENREWARD## token.
			levelData.currentLevelName = "BALLOON";
			levelData.aim = "Here's a classic science puzzle coming up - but think carefully before you answer because I'll only give you chickens if you get it right the first time! ";
			levelData.description = "Here's a science puzzle - does a helium balloon inside \na car move forward or backward when the car brakes?";
			levelData.failure = "Oh no, you got it wrong - \nI'm so disappointed! \nI'm afraid I just can't \ngive you any chickens \nfor this one...\nThe correct answer was \n'BACKWARD'! When the \ncar brakes all the air in \nthe closed car moves \nforward, and as the \nballoon is lighter than \nair it floats to the back \nof the car. \nBetter luck with the \nnext puzzle!";
			levelData.failureTextSize = 28;
			levelData.success = "Congratulations, \nyou got it right! \nI knew you were clever! \nOf course the correct \nanswer was 'BACKWARD'! \nWhen the car brakes all \nthe air in the closed car \nmoves forward, and as the \nballoon is lighter than air \nit floats to the back of the \ncar.";
			levelData.successTextSize = 28;
			levelData.explaination = "The correct answer was 'BACKWARD'! When the car brakes all the air in the closed car moves forward, and as the balloon is lighter than air it floats to the back of the car.";
			break;

		// Four Pubs
		case	"puzzle_fourpubs":			
			// Sets failure and success but no explaination, so explaination carries over for this
			// ID. The aim quotes the local's speech with escaped quotes and describes three
			// crossroads visits turning left, straight and right.
			levelData.currentLevelName = "FOUR PUBS";
			levelData.aim = "As he entered a village from the north a traveller met a local who said: \"There are four pubs here. To reach the Blue Boar from the Griffin you must turn left at the crossroads. To reach the Dragon from the Red Lion you must turn right\". The traveller entered three of the pubs; he arrived at the crossroads three times during this visit, turning left the first time, going straight across the second, and turning right the third time. He spent the night at the Blue Boar. Can you place all four pubs on the map? Be careful - I'll only give you chickens if you get this right the first time!";
			levelData.history = " This old puzzle belongs to a genre that might be called 'Traveller's Puzzles' in which a person encounters something puzzling on their travels. The most famous of these is the following riddle:\n\nAs I was going to St. Ives, I met a man with seven wives, Each wife had seven sacks, Each sack had seven cats, Each cat had seven kits: Kits, cats, sacks, and wives, How many were there going to St. Ives?\n\nThis riddle comes from an English manuscript dated to around 1730 CE. Incredibly though it bares a startling resemblance to a riddle in the ancient Egyptian Rhind Mathematical Papyrus dated to 1650 BCE!";
			levelData.description = "Don't get lost playing this one! Just put four pubs in \nthe right spots on a map! ";
			levelData.failure = "Oh, no - you got \nit wrong! I'm afraid \nI can't give you any \nchickens!";
			levelData.success = "CONGRATULATIONS! \nThat's the right answer! \nI knew you could do it!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			break;

		// Prison 
		case	"puzzle_prison":			
			// Five shared fields. Numbers in the aim: 8 yards, 4 guards each watching 3 yards, at
			// most 9 prisoners per guard. The 32 stated is 8 new prisoners added to 24 already
			// there.
			levelData.currentLevelName = "PRISONER";
			levelData.aim = "A gaol has 8 yards with a guard tower in the middle housing 4 guards. As shown, each guard watches over 3 yards. Prison rules state that:\n\n- No guard is ever expected to watch over more than 9 prisoners. \n- Every yard must be occupied. \n\nNow 8 new prisoners are to be added! Can you arrange all 32 prisoners in the gaol so the above rules are still met?";
			levelData.history = "This puzzle is a distant descendent of magic squares. A magic square is an arrangement of numbers in a grid in which each row, column, and main diagonal all add up to the same number. The earliest known description of a magic square comes from ancient China. According to the legend a turtle emerged from a great flood with a strange pattern on its shell: a 3x3 grid in which dots were arranged, such that the sum of the dots in each row, column and diagonal was the same: 15. Since then people all over the world have discovered many magic squares and often attributed mystical significance to them. Our puzzle changes the rules for arranging the numbers - and whilst it may not be magical it is baffling! ";
			levelData.description = "This may captivate you! Just arrange 32 prisoners \nin a gaol so no guard has to watch over more than 9! ";
			levelData.success = "CONGRATULATIONS! \nThat's the right answer! \nI knew you could do it!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			break;

		// Cuckoo Clock
		case	"puzzle_cuckooclock":			
			// Six fields, including the medal string. Per the aim, the three numbers on every edge
			// of the hexagon must sum to 17, with the 12 and the 9 fixed in place.
			levelData.currentLevelName = "CUCKOO CLOCK";
			levelData.aim = "To make the cuckoo come out just rearrange this clock face so that the three numbers on every edge of the hexagon add up to 17! Here's a hint: the 12 and the 9 don't move.";
			levelData.history = "Magic squares - grids of numbers in which every row, column and major diagonal add up to the same total -were discovered by the ancient Chinese. Since then many other 'magic' shapes have been discovered, and most of them have been made into puzzles. For example, the aim of <i>The New Puzzle - Marvellous 26</i> from about 1900 CE is to place the discs so that the numbers along every line add up to 26 - it is a magic star. The Cuckoo Clock Puzzle is a particularly witty variation because it uses the actual numbers of a clock face to create a magic shape.";
			levelData.description = "Don't let this one drive you cuckoo! Just rearrange the \nnumbers on this clock to make the cuckoo come out!";
			levelData.success = "CONGRATULATIONS! \nYou are super clever! \n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			levelData.worldGreatestPuzzleDescription = "Gold Medal Winner – My pick for the greatest number puzzle ever invented! Can you solve it?";
			break;

		// Road Trip		
		case	"puzzle_roadtrip":			
			// Uses the shared typed-answer aim and sets no history. success and explaination give
			// the same answer; success is split into short lines with '\n'.
			levelData.currentLevelName = "ROAD TRIP";
			levelData.aim = "Here's a lateral thinking puzzle - you'll need to think outside the square to solve this one! Just type in your answer and touch 'RETURN' on the keyboard. To win you have to type in one of the correct key words...";
			levelData.description = "Here's another baffling lateral thinking puzzle! \nWhy was everyone glad when she died?";
			levelData.failure = "That's not right I'm afraid! Don't worry though - you can try this puzzle any number of times!";
			levelData.success = "Congratulations, \nyou got it! I knew you \nwere clever! Audrey \nwas a hurricane! She \ncame ashore in Texas \nand headed north \ncausing destruction \neverywhere she went. \nOf course her looks \nattracted attention, \nbut people were relieved \nwhen she finally \ndissipated. \nYou win ##CHICKENREWARDS## chickens!";
			levelData.explaination = "Audrey was a hurricane! She came ashore in Texas and headed north causing destruction everywhere she went. Of course her looks attracted attention, but people were relieved when she finally dissipated.";
			break;

		// Romeo and Juliet				
		case	"puzzle20_romeojuliet":			
			// Five shared fields. The history holds two paragraphs separated by '\n\n'.
			levelData.currentLevelName = "ROMEO & JULIET";
			levelData.aim = "Just get Romeo and Juliet together to form a rectangle anywhere on the puzzle!";
			levelData.history = "<i>Ma's Puzzle</i> was first published in Pennsylvania in 1927. It was one of several sliding block puzzles in the 1920's that introduced L-shaped pieces for the first time. Such pieces dramatically increase the difficulty level, with T-shaped pieces being even worse. <i>Ma's Puzzle</i> was also noteworthy because it had a new type of aim - to bring the 'MA' and 'MY BOY' L-shaped pieces together, despite the tribulations written on the other pieces. When 'MA' and 'MY BOY' are finally united they form a rectangular happy family. \n\nEven though the <i>Romeo and Juliet</i> puzzle only has eight pieces this is another ingenious design involving L-shaped pieces that makes bringing the lovers together surprisingly tricky! ";
			levelData.description = "Here's a puzzle to fall in love with! \nJust bring Romeo and Juliet together!";
			// This success literal is shared word for word by the trench, quinties, bicycle tour,
			// pot of gold, get my goat, mountain goat, unicorn, primary colours, spot the dog,
			// monkey and paradox IDs.
			levelData.success = "CONGRATULATIONS! \nI knew you could do it!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			break;

		// Monkey and Coconuts
		case	"puzzle_monkeyandcoconuts":			
			// Sets failure, success, successTextSize 22 and explaination, but no failureTextSize.
			// The worked answer: start with 15; the first man takes 7.5 + 0.5 = 8, leaving 7; the
			// second takes 3.5 + 0.5 = 4, leaving 3; the third takes 1.5 + 0.5 = 2, leaving 1 for
			// the monkey; 8 + 4 + 2 + 1 = 15.
			levelData.currentLevelName = "COCONUTS PUZZLE";
			levelData.aim = "Three men and a monkey are marooned on a tiny island with nothing but a coconut tree. They pile up all the coconuts. The first man takes half the coconuts, plus half a coconut. The second man takes half the remaining coconuts, plus half a coconut. The third man takes half the remaining coconuts, plus half a coconut. There is one coconut left for the monkey. How many coconuts did each man get? ";
			levelData.history = "This brilliant puzzle was first posed by the great Indian mathematician Mahaveeracharya in his 850 CE treatise! A much tougher version of the puzzle famously appeared in a 1926 issue of The Saturday Evening Post in the USA. The author did not include an answer and the paper was showered with so many thousands of letters that the editor was forced to wire the author: FOR THE LOVE OF MIKE, HOW MANY COCONUTS? HELL POPPING AROUND HERE.";
			levelData.description = "A classic from ancient India! How many coconuts do \nthree men and a monkey marooned on an island have?";
			levelData.failure = "Oh no - that's not right I'm afraid. Do you want to try this puzzle again or select another puzzle?";
			levelData.success = "CONGRATULATIONS! \nYou're smart! \nI knew you could do it! \nYou have won ##CHICKENREWARD## CHICKENS!\n\nOf course there were 15 coconuts to start with! The first man took half of these (7.5) plus half a coconut - i.e. he took 8 coconuts. So there were 7 coconuts left. The second man took half of these (3.5) plus half a coconut - i.e. he took 4 coconuts. So there were 3 coconuts left. The third man took half of these (1.5) plus half a coconut - i.e. he took 2 coconuts. So there was one coconut left for the monkey!";
			levelData.successTextSize = 22;
			levelData.explaination = "Of course there were 15 coconuts to start with! The first man took half of these (7.5) plus half a coconut - i.e. he took 8 coconuts. So there were 7 coconuts left. \n\nThe second man took half of these (3.5) plus half a coconut - i.e. he took 4 coconuts. So there were 3 coconuts left. The third man took half of these (1.5) plus half a coconut - i.e. he took 2 coconuts. So there was one coconut left for the monkey!";
			break;

		// Travel
		case	"puzzle_paris":			
			// No history. Sets the medal string and both sizes at 18. The answer strings solve M =
			// C + 21 together with M + 6 = 5(C + 6): substituting gives C + 27 = 5C + 30, so 4C =
			// -3 and C = -3/4 year, or -9 months, which the text reads as a child not yet born.
			levelData.currentLevelName = "TRAVEL";
			levelData.aim = "This ingenious puzzle seems crazy because you don't appear to be given the appropriate information to solve it - but it can be solved! Think carefully though, because I'll only give you chickens if you get it right the first time!";
			levelData.description = "This one looks crazy because you don't seem to be \ngiven the right clues to solve it - but there is an answer! ";
			levelData.worldGreatestPuzzleDescription = "Gold Medal Winner – My pick for the greatest impossible puzzle ever invented! Can you solve it?";

			levelData.failureTextSize = 18;
			levelData.failure = "That's not right I'm afraid! I'm sorry but I \ncan't give you any chickens. Odd though \nit seems you can work out where the \nfather is by working out how old the child \nis! Let's call the age of the mother now in \nyears: M. Let's call the age of the child \nnow in years: C The mother is 21 years \nolder than her child so: M = C + 21\nIn six years the mother will be five times \nas old as her child, so: \nM + 6 = (C + 6) X 5\nSubstituting our first equation into this \nwe get: (C + 21) + 6 = (C + 6) X 5\nTherefore: C + 27 = 5C + 30\nSo:   C = 5C + 3\nOr:   -3 = 4C\nSo:   C = -3/4\n\nThat is, the child is negative 3/4 of a year \nold or - 9 months old. In other words it \nwill be born in 9 months time! So the \nfather must be nearby in PARIS, the city \nof romance!";
			levelData.success = "Congratulations, you got it! \nI knew you were clever!\nYou win ##CHICKENREWARDS## chickens!  Odd though \nit seems you can work out where the \nfather is by working out how old the child \nis! Let's call the age of the mother now in \nyears: M. Let's call the age of the child \nnow in years: C The mother is 21 years \nolder than her child so: M = C + 21\nIn six years the mother will be five times \nas old as her child, so: \nM + 6 = (C + 6) X 5\nSubstituting our first equation into this \nwe get: (C + 21) + 6 = (C + 6) X 5\nTherefore: C + 27 = 5C + 30\nSo:   C = 5C + 3\nOr:   -3 = 4C\nSo:   C = -3/4\n\nThat is, the child is negative 3/4 of a year \nold or - 9 months old. In other words it \nwill be born in 9 months time! So the \nfather must be nearby in PARIS, the city \nof romance!";
			levelData.successTextSize = 18;
			// explaination places '\n' breaks differently from failure and success, which are
			// wrapped for their 18-size layout. The equations are the same in all three.
			levelData.explaination = "Odd though it seems you can work out where the father is by working out how old the child is! Let's call the age of the mother now in years: M. \nLet's call the age of the child now in years: C\n The mother is 21 years older than her child so: M = C + 21\nIn six years the mother will be five times as old as her child, so: \nM + 6 = (C + 6) X 5\nSubstituting our first equation into this we get: \n(C + 21) + 6 = (C + 6) X 5\nTherefore: C + 27 = 5C + 30\nSo:   C = 5C + 3\nOr:   -3 = 4C\nSo:   C = -3/4\n\nThat is, the child is negative 3/4 of a year old or - 9 months old. In other words it will be born in 9 months time! So the father must be nearby in PARIS, the city of romance!";
			break;
			
		// Centaurs and Minotaur
		case	"puzzle77_centaurs":			
			// Five shared fields. The boat limit in the aim is either two minotaurs or one centaur
			// per trip.
			levelData.currentLevelName = "CENTAURS & MINOTAURS";
			levelData.aim = "Two bull-headed minotaurs and three half-man half-horse centaurs want to cross the river. However, the tiny boat can either carry two minotaurs or just one centaur! How do they all get across?";
			levelData.history = "Since river crossing puzzles were invented in medieval times their fame has spread throughout the world. In France there is even a common expression <i>'Ménager la chèvre et le chou'</i> or <i>'Accommodating the goat and the cabbage.'</i> It means trying to please both sides when in fact they are irreconcilable. It is similar to the English expression <i>'running with the hare and hunting with the hounds'</i> and is often applied to politics. In Japan river crossing puzzles are given to job applicants as a type of IQ test. This puzzle is a fairly simple variation.";
			levelData.description = "Here's a river crossing puzzle of mythic proportions! \nJust get the minotaurs and centaurs to the other bank!";
			levelData.success = "CONGRATULATIONS! \nYou're smart! \nI knew you could do it!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			break;
				
		// Trench Football
		case	"puzzle28_trenchfootball":			
			// Five shared fields. The aim text itself mentions a HISTORY button that shows this
			// level's history.
			levelData.currentLevelName = "TRENCH";
			levelData.aim = "This humorous puzzle was played by soldiers in the trenches in World War 1. Just tilt your device to get the ball along the trench, past the hazards, and into the goal BEHIND the Kaiser's big mouth!\n\nThe HISTORY of this puzzle is interesting - just tap the button below to learn more!";
			levelData.history = "Dexterity puzzles became a craze for the second time in World War 1 when they were widely played by soldiers in the trenches. Trench Football (top right) was produced in 1915 by Farmers and Sons. German Generals and Counts are depicted on it and given football positions e.g. Count Zeppelin - Right Back, Von Hindenburg - Inside Right. Another dexterity puzzle called The Niagara Puzzle was sent to British prisoners in German POW camps in 1914. The Germans didn't realize that hidden inside it were a hacksaw blade, a compass and a map (see bottom right).";
			levelData.description = "Here's a dexterity puzzle that was played by \nsoldiers in World War 1. Just get the ball into the goal!";
			levelData.success = "CONGRATULATIONS! \nI knew you could do it!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			break;

		// The Aeroplane
		case	"puzzle_theaeroplane":			
			// No history, with both sizes set to 24. A worked example of the answer MORE: distance
			// 120, airspeed 100 and wind 20 give 120/120 = 1 hour out and 120/80 = 1.5 hours back,
			// 2.5 hours against 2.4 with no wind.
			levelData.currentLevelName = "AIRPLANE";
			levelData.aim = "Here's a classic science puzzle coming up - but think carefully before you answer because I'll only give you chickens if you get it right the first time! ";
			levelData.description = "A science puzzle - will constant wind make a flight \nfrom NY to LA and back take more time or less?";
			levelData.failure = "Oh no, you got it wrong - I'm so \ndisappointed! I'm afraid I just \ncan't give you any chickens for \nthis one...As the wind helps the \nplane fly from NY to LA but \nhinders it when it flies back \nfrom LA to NY it is tempting to \nthink that the round trip will \ntake the same amount of time \nas it would if there was no wind. \nActually the round trip takes \nMORE time because on the LA \nto NY leg you spend longer \nfighting the wind, than you do \nbeing helped by the wind on \nthe NY to LA leg! Better luck \nwith the next puzzle!";
			levelData.failureTextSize = 24;
			levelData.success = "Congratulations, you got it \nright! I knew you were clever! \nYou win ##CHICKENREWARD## chickens! \nAs the wind helps the plane fly from NY to LA but hinders it when it flies back from LA to NY it is tempting to think that the round trip will take the same amount of time as it would if there was no wind. \nActually the round trip takes MORE time because on the LA to NY leg you spend longer fighting the wind, than you do being helped by the wind on the NY to LA leg!";
			levelData.successTextSize = 24;
			levelData.explaination = "As the wind helps the plane fly from NY to LA but hinders it when it flies back from LA to NY it is tempting to think that the round trip will take the same amount of time as it would if there was no wind. \nActually the round trip takes MORE time because on the LA to NY leg you spend longer fighting the wind, than you do being helped by the wind on the NY to LA leg!";
			break;
		
		// Five Babies
		case	"puzzle05_quinties":			
			// Five shared fields. The aim asks for all five babies lined up along the centre row.
			levelData.currentLevelName = "QUNITIES";
			levelData.aim = "Just line up the five babies along the centre row! ";
			levelData.history = "In 1934 the Dionnes quintuplet sisters were born in Ontario, Canada. They were the first quintuplets known to have survived their infancy making them world famous. Shortly after their birth they were taken away from their impoverished parents and made wards of the state by the Canadian government who shamefully exploited them as a tourist attraction. Their nursery was made into a public gallery called ''Quintland' that attracted 3,000,000 visitors between 1936 and 1943. They were presented to Queen Elizabeth and numerous movie stars, and were featured on endless souvenirs and commercial products. This puzzle was one such product made in the year of their birth by The Embossing Company of Albany, NY. ";
			levelData.description = "This puzzle is child's play! \nJust line up the five babies along the centre row!";
			levelData.success = "CONGRATULATIONS! \nI knew you could do it!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			break;
			
		// Four Oaks
		case	"puzzle84_fouroaks":			
			// Five shared fields. The aim asks for four farms identical in size and shape, each
			// with one oak tree.
			levelData.currentLevelName = "FOUR OAKS";
			levelData.aim = "Four brothers inherit their father's farm. Can you help them divide it into four smaller farms that are identical in size and shape - with each containing one oak tree? ";
			levelData.history = "This is another classic puzzle by Sam Loyd. It is shown to the right as it was originally depicted in the fabulous Cyclopedia of 5000 Puzzles published in 1914 by his son.";
			levelData.description = "Just divide a farm into four smaller farms identical in \nsize and shape, each containing one oak tree!";
			levelData.success = "CONGRATULATIONS! \nYou're cleverer than I thought!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			break;

		// Klondike		
		case	"puzzle_klondike":			
			// Six fields, including the medal string. The aim describes the move rule: start at
			// the centre tree marked 3, step the shown count in any of eight directions, and end
			// on a number that carries exactly one step past the border.
			levelData.currentLevelName = "KLONDIKE";
			levelData.aim = "Can you escape from the Klondike forest! To start tap the red tree in the centre which has a 3 on it. This will light up trees 3 steps away in any of the directions - N, S, E, W or NW, NE, SW, SE. Now tap one of these trees, which will in turn light up trees the indicated number of steps away. Keep doing this until you come to a tree with a number which will carry you JUST ONE STEP beyond the border into the water!";
			levelData.history = "This is one of Sam Loyd's most famous puzzles. It first appeared in the New York Journal and Advertiser on April 24, 1898 during the gold rush in the Canadian Klondike region. Loyd constructed it specifically to foil Leonhard Euler's rule for solving any maze puzzle by working backwards from the end. It is shown to the right as it was depicted in Sam Loyd's Cyclopedia of 5000 Puzzles . The original puzzle actually contains a mistake, possibly made by the typesetter, which allowed many solutions. Our playable version uses the fixed number maze and has only one solution as Loyd originally intended.";
			levelData.description = "Can you escape from the Klondike forest? \nJust be careful you don't get stuck in the number vortex!";
			levelData.success = "CONGRATULATIONS! \nYou're cleverer than I thought!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			levelData.worldGreatestPuzzleDescription = "Gold Medal Winner – My pick for the greatest maze puzzle ever invented! Can you solve it?";
			break;

		// Bicycle Tour
		case	"puzzle_bicycletour":			
			// Five shared fields. The aim fixes 23 towns, a start and an end town, no town passed
			// through twice and no road used twice.
			levelData.currentLevelName = "BICYCLE TOUR";
			levelData.aim = "The map shows 23 towns in Pennsylvania. Start your bicycle tour in Philadelphia and go to Erie passing through every town just once, without going along any road twice! Tap the towns to mark your route and tap the eraser to undo your last move.";
			levelData.history = "This is yet another classic puzzle by Sam Loyd. It is shown to the right as it was originally depicted in the fabulous Cyclopedia of 5000 Puzzles published in 1914 by his son.";
			levelData.description = "Find a route to pass through 23 towns just \nonce each, without going along any road twice!";
			levelData.success = "CONGRATULATIONS! \nI knew you could do it!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			break;

		// The Killer		
		case	"puzzle_thekiller":			
			// Uses the shared typed-answer aim and sets no history. success and explaination share
			// the answer text, with success adding the reward line.
			levelData.currentLevelName = "KILLER";
			levelData.aim = "Here's a lateral thinking puzzle - you'll need to think outside the square to solve this one! Just type in your answer and touch 'RETURN' on the keyboard. To win you have to type in one of the correct key words...";
			levelData.description = "Here's another baffling lateral thinking puzzle! \nWhy didn't anyone notice the killer in the room?";
			levelData.failure = "That's not right I'm \nafraid!  Don't worry \nthough - you can \ntry this puzzle any \nnumber of times!";
			levelData.success = "Congratulations, you got it! \n\nI knew you were clever! \n\nThe killer literally has six feet! It is only a buzzing mosquito that stabs the man with its proboscis! \n\nBecause they transmit many deadly diseases such as malaria and yellow fever, it is believed that mosquitoes have killed more people than any other animal - several billion throughout human history by some estimates.\n\nYou win ##CHICKENREWARD## chickens!";
			levelData.explaination = "The killer literally has six feet! It is only a buzzing mosquito that stabs the man with its proboscis! \n\nBecause they transmit many deadly diseases such as malaria and yellow fever, it is believed that mosquitoes have killed more people than any other animal - several billion throughout human history by some estimates.";
			break;
		
		// Pot of Gold	
		case	"puzzle29_potofgold":			
			// Five shared fields. The history gives a time for 64 disks at one move per second.
			// For the 5 pieces it mentions, the minimum is 2^5 − 1 = 31 moves.
			levelData.currentLevelName = "POT OF GOLD";
			levelData.aim = "Any leprechaun will tell you there's a pot of gold at the end of the rainbow - but can you move the rainbow to the pot? Tap the arrows to move the colored semi-circles, but you can't put a smaller semi-circle on a larger one!";
			levelData.history = "In 1882 a puzzle was released in Paris called \"<i>La Tour D'Hanoi</i>,\" or \"<i>The Tower of Hanoi</i>.\" It came with a booklet describing the game's history in China, Japan and Tonkin (northern Vietnam), and the legend of Brahmins who played the game with 64 disks of gold in the belief that when the tower is completely moved the world will end! However, this was just a colorful marketing gimmick. The credited inventor \"Professor N. Claus (De Siam)\" was in fact an anagram for \"E. Lucas (D'Amiens)\" - the real inventor, mathematician Edouard Lucas. Incidentally if the Brahmins legend were true and they were able to move one disk per second it would take them roughly 585 billion years to solve the puzzle! With only 5 'disks' our version is much quicker to solve!";
			levelData.description = "Here's a colorful puzzle! Just move the \nrainbow onto the leprechaun's pot of gold!";
			levelData.success = "CONGRATULATIONS! \nI knew you could do it!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			break;
		
		// Crack the Safe	
		case	"puzzle_crackthesafe":			
			// Five shared fields. The aim's target is each of six spokes summing to 100.
			levelData.currentLevelName = "CRACK THE SAFE";
			levelData.aim = "What is locked in the safe? To open it all you have to do is turn the rings until the numbers in EACH of the six spokes total 100, as shown in the outer gold ring. Beware - this is one tough puzzle to crack!";
			levelData.history = "This puzzle was originally published in 1910 as Hegger's Revolving Century Puzzle as a promotion for the New York company's 'Imperial Hygienique Fluid' disinfectant. It was cheaply made of rotating cardboard disks and could be purchased for 10 cents. On the back were competition details with the first person to solve it winning $100. It was just one of many 'safe-cracker' types of puzzle on the market at that time with names like The Great Burglar Puzzle, Capture U Boat 40, and Huntley & Palmers Safe Combination Puzzle. ";
			levelData.description = "Rotate the rings until the numbers in each of the six \nspokes add up to 100 to open the safe!";
			levelData.success = "CONGRATULATIONS! \nYou would make a good \nbank robber! \n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			break;
		
		// 17 Horses		
		case	"puzzle_17horses":			
			// Five shared fields. The shares in the aim are 1/2, 1/3 and 1/9: 9/18 + 6/18 + 2/18 =
			// 17/18, so they do not add up to the whole 17 horses, and that gap is the point of
			// the riddle.
			levelData.currentLevelName = "17 HORSES";
			levelData.aim = "When the gypsy king died he left all his white horses to his 3 sons - half to go to his eldest, a third to his 2nd son and a ninth to his 3rd son. Given that the king had 17 white horses how did his clever sons do this and avoid a dispute? To play just slide the horses into each son's paddock...";
			levelData.history = "This traditional Arabic puzzle may date back to about 400 CE. It was made famous in Europe by Niccolò Fontana. He was a brilliant Italian mathematician born in 1500 who also made the 'Three Jugs Puzzle' famous (which is included in this collection). When the French invaded Brescia during the War of the League of Cambrai when he was just 12 years old they massacred over 45,000 residents. During the massacre, a French soldier sliced Niccolò's jaw and palate with a sabre. This made it impossible for Niccolò to speak normally, prompting the nickname \"Tartaglia\" (stammerer). Despite this he educated himself and went on to publish many books, including the first Italian translations of Archimedes and Euclid and acclaimed original works. He died in 1557.";
			levelData.description = "A man leaves 17 horses to his three sons, \nbut how do they divide them up without dispute?";
			levelData.success = "CONGRATULATIONS! \nYou're smart! \n\nI knew you could do it!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			break;
			
		//	Ant Nest
		case	"puzzle_antnest":			
			// Five shared fields. The goal is eight ants in numbered order from left to right with
			// the ninth chamber empty.
			levelData.currentLevelName = "ANT NEST";
			levelData.aim = "Just get the eight ants in numbered order from left to right with the ninth chamber empty! \n\nTap an ant and it will go to the empty chamber if it can.";
			levelData.history = "This gem was submitted to <i>The London Magazine </i> in 1902 by England's greatest puzzle inventer Henry Dudeney, and later published in his classic book <i>The Canterbury Puzzles.</i> He called it <i>The Man of Law's Puzzle</i> and gave it a theme in which there are nine dungeons, eight of which are occupied by prisoners.";
			levelData.description = "Here's a 'little' challenge for you! \nJust get the ants in order from left to right!";
			levelData.success = "CONGRATULATIONS! \nYou're smart! \n\nI knew you could do it!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			break;
		
		//	Ice Cube
		case	"puzzle_icecube":			
			// No history, with both sizes set to 16, the smallest size value set anywhere in this
			// switch, paired with its very long failure and success bodies. The answer 'THE SAME'
			// appears in all three answer strings.
			levelData.currentLevelName = "ICE CUBE";
			levelData.aim = "Here's a classic science puzzle coming up - but think carefully before you answer because I'll only give you chickens if you get it right the first time! ";
			levelData.description = "A science puzzle - if an ice cube is floating in a \nglass of water will the level rise or fall when it melts?";
			levelData.failure = "Oh no, you got it wrong - I'm so disappointed! \nI'm afraid I just can't give you any chickens for \nthis one...The water level remains THE SAME \nwhen the ice cube melts. Ice floats on water \nbecause water is one of the few substances \nthat actually expands (by about 9%) when it \nfreezes rather than contracts, so it becomes \nless dense than water. Therefore, if an ice \ncube was completely submerged it would \ndisplace MORE than an amount of water \nequal to its own weight. However, the ice \ncube will float up until its volume under the \nsurface displaces an amount of water that \nweighs the SAME as its own total weight \n(Archimedes' principle). The amount of ice \nfloating above the surface is small because \nice is only slightly less dense than water, \nwhich is why icebergs remain mostly \nbeneath the surface and are a danger to \nshipping. If you could somehow remove the \nice cube and leave a 'hole' in the water \nwhere the cube used to float, that hole \nwould take an amount of water to fill \nweighing the same as the cube. When the \nice cube melts back into more dense water \nit will exactly fill the hole and leave the \nwater level THE SAME as it was! Better luck \nwith the next puzzle!";
			levelData.failureTextSize = 16;
			levelData.success = "Congratulations, you got it right! \nI knew you were clever! You win ##CHICKENREWARDS## chickens!\nThe water level remains THE SAME \nwhen the ice cube melts. Ice floats on water \nbecause water is one of the few substances \nthat actually expands (by about 9%) when it \nfreezes rather than contracts, so it becomes \nless dense than water. Therefore, if an ice \ncube was completely submerged it would \ndisplace MORE than an amount of water \nequal to its own weight. However, the ice \ncube will float up until its volume under the \nsurface displaces an amount of water that \nweighs the SAME as its own total weight \n(Archimedes' principle). The amount of ice \nfloating above the surface is small because \nice is only slightly less dense than water, \nwhich is why icebergs remain mostly \nbeneath the surface and are a danger to \nshipping. If you could somehow remove the \nice cube and leave a 'hole' in the water \nwhere the cube used to float, that hole \nwould take an amount of water to fill \nweighing the same as the cube. When the \nice cube melts back into more dense water \nit will exactly fill the hole and leave the \nwater level THE SAME as it was!";
			levelData.successTextSize = 16;
			levelData.explaination = "The water level remains THE SAME when the ice cube melts.\n\nIce floats on water because water is one of the few substances that actually expands (by about 9%) when it freezes rather than contracts, so it becomes less dense than water. Therefore, if an ice cube was completely submerged it would displace MORE than an amount of water equal to its own weight. However, the ice cube will float up until its volume under the surface displaces an amount of water that weighs the SAME as its own total weight (Archimedes' principle). The amount of ice floating above the surface is small because ice is only slightly less dense than water, which is why icebergs remain mostly beneath the surface and are a danger to shipping. If you could somehow remove the ice cube and leave a 'hole' in the water where the cube used to float, that hole would take an amount of water to fill weighing the same as the cube. When the ice cube melts back into more dense water it will exactly fill the hole and leave the water level THE SAME as it was! ";
			break;
		
		// Get My Goat	
		case	"puzzle_getmygoat":			
			// Six fields, including the medal string. The aim ends with seven '\n' characters,
			// leaving blank lines after the text.
			levelData.currentLevelName = "GET MY GOAT";
			levelData.aim = "Just get the goat into the middle of the octagonal pen as shown. Beware - there is a dirty trick to solving this puzzle!\n\n\n\n\n\n\n";
			levelData.history = "The <i>Get My Goat puzzle</i> was first published in 1914 by Rust Craft Publishers Inc. of Boston, MA., and soon became a classic. Over the years many copies of it were made in which you had to catch something other than a goat. These included <i>Katch the Kaiser</i> (also 1914) and <i>Put Hitler in the Dog House</i> (1942)!";
			levelData.description = "Here's a stubborn puzzle! \nJust get the goat into the the pen!";
			levelData.worldGreatestPuzzleDescription = "Gold Medal Winner – My pick for the greatest trick puzzle ever invented! Can you solve it?";
			levelData.success = "CONGRATULATIONS! \nI knew you could do it!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			break;
		
		// Ancient Greek
		case	"puzzle16_ancientgreek":			
			// Five shared fields. The aim asks the player to place six life events at the ages
			// they happened.
			levelData.currentLevelName = "ANCIENT GREEK";
			levelData.aim = "Just work out how old Diophantus was when the six key events in his life happened! Scroll down and move each event to how old he was at the time to solve this famous ancient Greek puzzle!";
			levelData.history = "This puzzle was written in prose by a student of the famous Greek mathematician Diophantus as his epitaph. Born around 200 CE in Alexandria, Diophantus is sometimes known as 'the father of algebra'. He was the author of a series of influential books called <i>Arithmetica</i>, many of which are now lost. One of his propositions became famous as the basis for Fermat's Last Theorem in 1637.";
			levelData.description = "Just work out how old Diophantus was \nwhen the six key events in his life happened!";
			levelData.success = "CONGRATULATIONS! \nYou're smart! \nI knew you could do it!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			break;
					
		// Frog Pond Solitaire
		case	"puzzle_frogpond":			
			// Six fields, including the medal string. The aim states that there are many solutions
			// and that none will be given.
			levelData.currentLevelName = "FROG POND";
			levelData.aim = "Just hop all the green frogs onto the green lily pads on the right, and the yellow frogs onto the yellow lily pads on the right! Tap a frog to make it hop over another frog if there is an empty lily pad for it to land on. If your chosen frog can hop onto more than one lily pad indicate which lily pad you want by touching it too. I'm not going to tell you the answer to this one as there are many, many ways of solving it - just keep hopping and you'll get there!";
			levelData.history = "This gem of a solitaire peg jumping puzzle introduced a novel new idea by having pegs of a second colour have to land on specific spots. It was originally called the <i>Double Diamond Puzzle</i> and was invented in the late 1950's by Calvin O. Brown. ";
			levelData.description = "Another puzzle to drive you hopping mad! \nJust hop the frogs onto the right lily pads!";
			levelData.worldGreatestPuzzleDescription = "Gold Medal Winner – My pick for the greatest hopping puzzle ever invented! Can you solve it?";
			levelData.success = "CONGRATULATIONS! \nYou're smart! \nI knew you could do it!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			break;
		
		// Mountain Goat Solitaire	
		case	"puzzle_mountaingoat":			
			// Five shared fields. Like the frog pond aim, this one says no answer will be given.
			levelData.currentLevelName = "MOUNTAIN GOAT";
			levelData.aim = "Just make the grey and white mountain goats swap places. The goats can only move by jumping over each other. Just tap a goat and the ledges it can jump to will light up. Then tap the ledge you want and the goat will jump to it. I'm not going to tell you the answer to this one as there are many, many ways of solving it - just keep jumping and you'll get there!";
			levelData.history = "This unusual solitaire peg jumping puzzle provides a surprisingly tricky challenge. It was originally called the <i>3 Square Puzzle</i> and was sold in the 1960's under several names. ";
			levelData.description = "Here's a mountainous challenge! \nJust make the grey and white goats swap places!";
			levelData.success = "CONGRATULATIONS! \nI knew you could do it!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			break;
		
		//	Aquarium - mind bending puzzle!	
		case	"puzzle_aquarium":			
			// Five shared fields. The history literal ends with seven '\n' characters, leaving
			// blank lines at its end.
			levelData.currentLevelName = "AQUARIUM";
			levelData.aim = "Just place four pieces in the correct holes so that the statement in the aquarium is true! Beware - completing the statement changes the statement!";
			levelData.history = "This is a self-referential puzzle created by the author of this app Jordan Pike. There are many ingenious self-referential puzzle sentences. For example, can you solve the puzzles below? The blanks in the first two sentences must be filled with a number written out in letters (e.g. 'four' not '4'). However, these puzzles may not have solutions in some languages, whilst our new puzzle works in any language!\n\n\n\n\n\n\n";
			levelData.description = "Here's a mind-blowing type of puzzle \nin which the answer changes the question!";
			levelData.success = "CONGRATULATIONS! \nYou're smart! \nI knew you could do it!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			break;
		
		// Sunken Ship		
		case	"puzzle_sunkentreasure":			
			// Uses the shared typed-answer aim and sets no history. successTextSize is 30, the
			// largest size value set in this switch, while failureTextSize is not set and carries
			// over.
			levelData.currentLevelName = "SUNKEN SHIP";
			levelData.aim = "Here's a lateral thinking puzzle - you'll need to think outside the square to solve this one! Just type in your answer and touch 'RETURN' on the keyboard. To win you have to type in one of the correct key words...";
			levelData.description = "Here's another baffling lateral thinking puzzle! \nWhy hasn't anyone salvaged the sunken ship?";
			levelData.failure = "That's not right I'm \nafraid!  Don't worry \nthough - you can \ntry this puzzle any \nnumber of times!";
			levelData.success = "Congratulations, you got it! \nI knew you were clever! \n\nThe ship is actually a spaceship - the Eagle that first put man on the moon as part of Apollo 11 in 1969. It now rests in the Sea of Tranquility on the moon!\n\n You win ##CHICKENREWARD## chickens!";
			levelData.successTextSize = 30;
			levelData.explaination = "The ship is actually a spaceship - the Eagle that first put man on the moon as part of Apollo 11 in 1969. It now rests in the Sea of Tranquility on the moon!";
			break;

		// Unicorn			
		case	"puzzle_unicorn":			
			// Sets seven fields. One of two IDs that set askAFriendAim; the other is primary
			// colours. That string is a shortened aim: it drops the 30/40/70 reward lines and the
			// blank lines that follow 'like this:'.
			levelData.currentLevelName = "UNICORN";
			levelData.aim = "The aim is always to get ALL the unicorns pointing to the top right, like this: \n\n\n\n\nWhen you slide a row of unicorns off the screen they will appear at the other end of the row upside down! Similarly when you slide a column of unicorns off the screen they will appear at the other end of the column reversed left to right!\n\n- I'll give you 30 chickens if you solve it on EASY. \n- I'll give you 40 more chickens if you solve it on MEDIUM \n- I'll give you 70 more chickens if you solve it on HARD\n\nThese puzzles are randomly mixed differently every time, and I won't be giving you any HINTS or ANSWERS! Good luck!";
			levelData.history = "This puzzle was invented by the author of this app Jordan Pike. It is based on the strange properties of the Möbius strip. A Möbius strip can be made by taking a strip of paper, giving it a half twist, and then glueing the ends together to form a loop. Now imagine that the Möbius strip to the right is transparant and the unicorn slides around it in the direction of the black arrow. When it gets back to where it started the unicorn will now be upside down as seen through the strip! Similarly in this puzzle when you slide a row of unicorns off the screen they will appear at the other end of the row upside down, and when you slide a column of unicorns off the screen they will appear at the other end of the column reversed left to right!";
			levelData.description = "Here's a puzzle based on the strange properties of the \nMöbius strip! Make all the unicorns point the same way!";
			levelData.failure = "Oh no, you ran out of time - better luck next time!\n\nDo you want to try this puzzle again or choose another puzzle?";
			levelData.success = "CONGRATULATIONS! \nI knew you could do it!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			levelData.askAFriendAim = "The aim is always to get ALL the unicorns pointing to the top right, When you slide a row of unicorns off the screen they will appear at the other end of the row upside down! Similarly when you slide a column of unicorns off the screen they will appear at the other end of the column reversed left to right!\n\nThese puzzles are randomly mixed differently every time, and I won't be giving you any HINTS or ANSWERS! Good luck!";
			break;
		
		// Primary Colors
		case	"puzzle_primarycolours":			
			// Sets seven fields, including askAFriendAim, which keeps only the goal and the note
			// about random mixing and drops the reward tiers.
			levelData.currentLevelName = "PRIMARY COLORS";
			levelData.aim = "Just turns the wheels to sort out the colors into the familiar primary colors diagram: \n\n\n\n\n\n- I'll give you 30 chickens if you solve it on EASY. \n- I'll give you 40 more chickens if you solve it on MEDIUM \n- I'll give you 70 more chickens if you solve it on HARD\n\nThese puzzles are randomly mixed differently every time, and I won't be giving you any HINTS or ANSWERS! Good luck!";
			levelData.history = "This is our version of a Rubik's Cube type of puzzle. Rubik's Cube became one of the biggest selling toys of all time in the early 1980's. It was in fact the latest 3D variation of the 'mix-it-up-and-sort-it-out-again' puzzles that had been popular since the 14 / 15 Puzzle craze of the 19th Century. Erno Rubik was born in Hungary in 1944. He worked as an architect and became professor at the Budapest College of Applied Arts where he invented the cube in 1974. By the early 80's it had become a worldwide phenomenon going on to sell over 350,000,000 units.";
			levelData.description = "Here's a colorful conundrum! Just turn \nthe wheels to sort out the mixed-up colors!";
			levelData.failure = "Oh no, you ran out of time - better luck next time!\n\nDo you want to try this puzzle again or choose another puzzle?";
			levelData.success = "CONGRATULATIONS! \nI knew you could do it!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			levelData.askAFriendAim = "Just turns the wheels to sort out the colors into the familiar primary colors diagram. These puzzles are randomly mixed differently every time! Good luck!";
			break;

		// Spy Phone
		case	"puzzle_spyphone":			
			// Five shared fields. The aim's condition is six different buttons summing to 21.
			levelData.currentLevelName = "SPY PHONE";
			levelData.aim = "To access this CIA spy phone you just have to tap six DIFFERENT buttons that add up to 21! Sounds easy? You may be surprised!";
			levelData.history = "Calculator puzzle tricks flourished after affordable pocket calculators became available in the mid 1970's. Here are two other calculator tricks you can try - just bet your friends that you magically know what number they got!";
			levelData.description = "Just tap six DIFFERENT buttons that add \nup to 21 to access this CIA spy phone - if you can!";
			levelData.success = "CONGRATULATIONS! \nYou would make a good spy!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			break;

		// Water Jet
		case	"puzzle_thewaterjet":			
			// No history. The answer MIDDLE appears in failure, success and explaination. failure
			// and success are wrapped with '\n' and end with one.
			levelData.currentLevelName = "WATER JET";
			levelData.aim = "Here's a classic science puzzle coming up - but think carefully before you answer because I'll only give you chickens if you get it right the first time! ";
			levelData.description = "A science puzzle - from which hole in a \nvertical tube will water spurt the furthest?";
			levelData.failure = "Oh no, you got it wrong - I'm so \ndisappointed! I'm afraid I just can't \ngive you any chickens for this one...\nWater spurts the farthest from the \nMIDDLE hole as shown. Why? \nThere are two variables involved. \nFirstly the speed at which the water \ncomes out of the hole increases with \ngreater water pressure. The deeper the \nwater, the greater the pressure, so the \ntop hole will have the least pressure, and \nthe bottom hole will have the greatest \npressure. So why didn't the bottom stream \ngo the farthest? Because the other variable \nis the height the water has to fall before it \nhits the table. Of the three streams, the \nbottom one has the most water pressure, \nbut not very far to fall before it hits the \ntable. The top stream has the least water \npressure, but a long way to go before it \nhits. The middle stream has more \npressure than the top, and more distance \nto fall than the bottom. Those factors \nmake it hit the farthest from the bottle.\n";
			levelData.success = "Congratulations, you got it right! \nI knew you were clever! \nYou win ##CHICKENREWARDS## chickens!\n\nWater spurts the farthest from the \nMIDDLE hole as shown. Why? \nThere are two variables involved. \nFirstly the speed at which the water \ncomes out of the hole increases with \ngreater water pressure. The deeper the \nwater, the greater the pressure, so the \ntop hole will have the least pressure, and \nthe bottom hole will have the greatest \npressure. So why didn't the bottom stream \ngo the farthest? Because the other variable \nis the height the water has to fall before it \nhits the table. Of the three streams, the \nbottom one has the most water pressure, \nbut not very far to fall before it hits the \ntable. The top stream has the least water \npressure, but a long way to go before it \nhits. The middle stream has more \npressure than the top, and more distance \nto fall than the bottom. Those factors \nmake it hit the farthest from the bottle.\n";
			levelData.explaination = "Water spurts the farthest from the MIDDLE hole as shown. Why? There are two variables involved. Firstly the speed at which the water comes out of the hole increases with greater water pressure. The deeper the water, the greater the pressure, so the top hole will have the least pressure, and the bottom hole will have the greatest pressure. So why didn't the bottom stream go the farthest? Because the other variable is the height the water has to fall before it hits the table. Of the three streams, the bottom one has the most water pressure, but not very far to fall before it hits the table. The top stream has the least water pressure, but a long way to go before it hits. The middle stream has more pressure than the top, and more distance to fall than the bottom. Those factors make it hit the farthest from the bottle.";
			break;
			
		// The Red Head	
		case	"puzzle_theredhead":			
			// Sets eight fields, including the medal string, and no text sizes. A worked check of
			// explaination: the triples with product 36 whose sums match are 1+6+6 = 13 and 2+2+9
			// = 13, so a table number of 13 leaves two options, and the mention of an oldest child
			// rules out 1, 6, 6, leaving 2, 2, 9.
			levelData.currentLevelName = "RED HEAD";
			levelData.aim = "This logic puzzle has become a classic because you don't seem to be given enough information to solve it! The clues are there though - just VERY cleverly hidden...\n\nTwo people meet at a fancy dress party. Can you figure out the ages of the woman's three children from the following conversation? Think carefully because I'll only give you chickens if you get this right the first time!";
			levelData.history = "The first (slightly less ingenious) version of this classic logic puzzle seems to have been created by Albert Walker and published in 1859 in the English childrens' magazine <i>Companion for Youth</i>. Originally called <i>The Boys' and Girls'</i> <i>Companion for Leisure Hours</i> this magazine described itself as \"Moral and interesting tales, sketches, biography, history, science, essays on given subjects, the letter-writer, useful receipts, amusing pastime etc. etc. - with numerous illustrations.\" Although primarily meant to be edifying it did contain many quality puzzles.";
			levelData.description = "Here's a gem in which you don't seem to be given \nenough information! Just deduce the ages of 3 kids!";
			levelData.failure = "Oh, no - you got it wrong! \nI'm afraid I can't give you any chickens!";
			levelData.success = "CONGRATULATIONS! \nYou are a genius! \nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			levelData.worldGreatestPuzzleDescription = "Gold Medal Winner – My pick for the greatest logic puzzle ever invented! Can you solve it?";
			// explaination holds seven consecutive '\n' characters after its first paragraph,
			// which leave a gap inside the text before the key clue.
			levelData.explaination = "The grid below shows all the possible ways the children could be aged so that their ages multiply together to make 36. The fifth column shows what their ages add up to i.e. which we are told equals the number of a nearby table. Now just one of the sets of ages on the grid below must be the answer to the puzzle - but which one? There must be a clue in the conversation!\n\n\n\n\n\n\nThe key clue is that the man STILL COULD NOT DEDUCE the ages of the three children even after having been told the sum of their ages equalled the number of a nearby table. Why not? Looking at the grid we can see that the only reason would be that the number of the nearby table was 13, in which case there are still two possible answers. For any other sum the answer is unique and he would have figured out the children's ages. So now we know the children's ages must be either: 1, 6, 6 or 2, 2, 9 – but which? There must be still more clues hidden in the conversation!\n\nThe final clue is that the oldest child has red hair, which is really just saying that there is an 'oldest' child! This means that the older two are not twins! Hence, the only possible answer is that the youngest two are both 2 years old and the red head is 9 years old!";
			break;
			
		// Three Cards
		case	"puzzle_threecards":			
			// Nine fields, with both sizes set to 18. The reasoning in the strings: KQQ or QKQ
			// combined with SSH or SHS gives four orderings; the one with two Queens of Spades is
			// ruled out, and the other three all use the same three cards.
			levelData.currentLevelName = "THREE CARDS";
			levelData.aim = "At a casino I met a man holding three cards. I asked him what they were and he gave me the following clues. Can you deduce what the three cards were? Just scroll up and down through the decks to select each card - but think carefully because I will only give you chickens if you get it right the first time!";
			levelData.history = "Given that the Chinese invented paper and printing it is not surprising that they also invented playing cards. Indeed they invented many uses for paper including toilet paper and paper money, and it is thought that the earliest playing cards may have been copies of imperial paper money for gambling games. The earliest known mention of card games is in the Collection of Miscellanea at Duyang written by Tang Dynasty author Su E who describes a daughter of the Emperor playing the \"leaf game\" in 868 CE. The card to the right was discovered in 1905 in Turpan, western China and is somewhere between 900 and 600 years old. Playing cards came to Europe via the middle east by the 14th century and rapidly became a craze. Endless card tricks and puzzles have since been invented.";
			levelData.description = "Here's a playing card puzzle to baffle your mind! \nJust deduce what the three cards are!";
			levelData.failure = "Oh no - you got it wrong! I'm afraid I \ncan't give you any chickens! \n\nHere is the solution: The first two clues \nallow only two arrangements of Kings \nand Queens: KQQ or QKQ. The last two \nclues allow only two arrangements of \nHearts and Spades: SSH or SHS. \nCombined these together means that \nthere can be only four possible \narrangements: \n\nKS, QS, QH \nKS, QH, QS \nQS, KS, QH \nQS, KH, QS \n\nThe last set is impossible because it \ncontains two Queens of Spades. The \nother three possibilities all consist of \nthe same three cards: King of Spades, \nQueen of Spades and the Queen of \nHearts – so these MUST be the three \ncards even though we cannot know \nwhat positions any of the cards are in!";
			levelData.failureTextSize = 18;
			levelData.success = "CONGRATULATIONS! You're smart! \nI knew you could do it!\nYou have won ##CHICKENREWARDS## CHICKENS!\n\nAs you know:\nThe first two clues allow only two \narrangements of Kings and Queens: \nKQQ or QKQ. The last two clues allow \nonly two arrangements of Hearts and \nSpades: SSH or SHS. Combined these \ntogether means that there can be only \nfour possible arrangements:\n\nKS, QS, QH\nKS, QH, QS\nQS, KS, QH\nQS, KH, QS\n\nThe last set is impossible because it \ncontains two Queens of Spades. The \nother three possibilities all consist of \nthe same three cards: King of Spades, \nQueen of Spades and the Queen of \nHearts – so these MUST be the three \ncards even though we cannot know \nwhat positions any of the cards are in!";
			levelData.successTextSize = 18;
			levelData.explaination = "The first two clues allow only two arrangements of Kings and Queens: KQQ or QKQ. The last two clues allow only two arrangements of Hearts and Spades: SSH or SHS. Combined these together means that there can be only four possible arrangements:\n\nKS, QS, QH\nKS, QH, QS\nQS, KS, QH\nQS, KH, QS\n\nThe last set is impossible because it contains two Queens of Spades. The other three possibilities all consist of the same three cards: King of Spades, Queen of Spades and the Queen of Hearts – so these MUST be the three cards even though we cannot know what positions any of the cards are in!";
			break;

		// Reading in Bed
		case	"puzzle_readinginbed":			
			// Uses the shared typed-answer aim and sets no history. success and explaination share
			// the answer sentences.
			levelData.currentLevelName = "READING";
			levelData.aim = "Here's a lateral thinking puzzle - you'll need to think outside the square to solve this one! Just type in your answer and touch 'RETURN' on the keyboard. To win you have to type in one of the correct key words...";
			levelData.description = "Here's another baffling lateral thinking puzzle! \nWhy is the man so upset by what he reads in bed?";
			levelData.failure = "That's not right I'm afraid! Don't worry though - you can try this puzzle any number of times!";
			levelData.success = "Congratulations, you got it! \nI knew you were clever! \n\nOf course the man is in actor on a TV sitcom. He was reading his script for the next episode to be taped. Upon reading that his character is suffering from a lot of headaches he has an ominous preminition that his character is about to be killed off! \n\nYou win ##CHICKENREWARD## chickens!";
			levelData.explaination = "The man is in actor on a TV sitcom. He was reading his script for the next episode to be taped. Upon reading that his character is suffering from a lot of headaches he has an ominous preminition that his character is about to be killed off!";
			break;
		
		// Japanese Silk
		case	"puzzle97_japaneseprincess":			
			// Six fields, including the medal string. The aim requires four parts identical in
			// size and shape, each with a tiger and a koi, and explains the samurai, square and
			// eraser controls.
			levelData.currentLevelName = "JAPANESE SILK";
			levelData.aim = "A Japanese lady wants to cut up an expensive silk sheet into 4 parts for her 4 samurai sons. All 4 parts must be identical in size and shape, and each must contain a tiger and a koi fish somewhere (although not necessarilly in the same place). How does she do it? Just tap the samurai and then those squares that go to him. To undo a move tap the eraser and then the square(s) you want to undo.";
			levelData.history = "This is an example of a 'patchwork' puzzle in which a sheet of cloth has to be cut up in some ingenious way. Often one shape has to be cut up and re-assembled into another shape or shapes. A patchwork puzzle by Sam Loyd is shown to the right, and Ernest Dudeney featured an entire chapter on patchwork puzzles in his book Amusements in Mathematics(1917).";
			levelData.description = "Just divide a silk sheet into four identical parts \neach containing a tiger and a koi fish!";
			levelData.worldGreatestPuzzleDescription = "Gold Medal Winner – My pick for the greatest dissection puzzle ever invented! Can you solve it?";
			levelData.success = "CONGRATULATIONS! \nYou're cleverer than \nI thought! \nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			break;
		
		// Missionaries and Cannibals	
		case	"puzzle76_cannibals":			
			// Sets failure and success but no explaination. The failure names only the losing
			// condition, a missionary left outnumbered by cannibals.
			levelData.currentLevelName = "CANNIBAL";
			levelData.aim = "Three missionaries and three cannibals have to cross the river, but the boat can only take two at a time. If any missionaries are left on either bank outnumbered by cannibals they will be eaten! How do they all get across?";
			levelData.history = "This dramatic variation on the classic river crossing puzzle has been made into products several times. The version to the right is from the <i>Brandreth Puzzle Book</i> of 1896. The boxed version called <i>Boo</i> dates from the 1940's A scene where Hannibal Lecter plays with this cannibal puzzle was cut from the movie <i>The Silence of the Lambs.</i>";
			levelData.description = "Here's one that's food for thought! Just get the \nmissionaries to the other bank without being eaten!";
			levelData.failure = "Oh no, you got it wrong! \nYou left a missionary \noutnumbered by cannibals!\n\nWould you like to try again?";
			levelData.success = "CONGRATULATIONS! \nYou're smart! \nI knew you could do it!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			break;
	
		// Mine	
		case	"puzzle95_mineshaft":			
			// Five shared fields. The target is all 12 miners in order in the horizontal shaft.
			levelData.currentLevelName = "MINESHAFT";
			levelData.aim = "You'll have to dig deep to solve this one! Just get all 12 miners into the horizontal shaft in order from left to right!";
			levelData.history = "This puzzle was invented by the great Sam Loyd and featured in the <i>Cyclopedia of Puzzles</i> (1914) as 'A Chinee Switch-Word Puzzle'. In those days it was a common marketing scheme to invent an exotic history for what is actually a new idea. Two famous examples are the game <i>Chinese Checkers</i> which was in fact invented in Germany in 1892 as a variation of the older American game <i>Halma</i>, and <i>The Tower of Hanoi Puzzle</i> (see the history of the <i>Pot of Gold Puzzle</i> in this collection). ";
			levelData.description = "You'll have to dig deep to solve this one! \nJust get all 12 miners into the horizontal shaft in order!";
			levelData.success = "CONGRATULATIONS! \nYou're smart! \nI knew you could do it!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			break;
		
		// Dot	
		case	"puzzle_spotthedog":			
			// Five shared fields. The history literal begins with a space and uses '\n\n- ' to
			// start each listed item.
			levelData.currentLevelName = "SPOT THE DOG";
			levelData.aim = "Just tilt your device to put all the spots on the dog! I can't give you any HINTS for this one - you just need a steady hand and determination!";
			levelData.history = " This puzzle is just one of thousands of inventive dexterity puzzles produced since the 19th century, a few of which are shown here:\n\n- The German puzzle features a picture of of a girl with nothing drawn from her nose to her neck but with a thin chain connecting them. The aim is simply to make funny faces by tapping the edge.\n\n- The English Ringtail Cat Puzzle challenges you to \"Get the rings on the cat's tail in the following order - red, white and blue!\"\n\n- The English Bowling Green Puzzle was one of the earliest puzzles to use mercury blobs rather than balls. Mercury puzzles are now banned as it is a toxic substance.";
			levelData.description = "Here's a tricky dexterity puzzle. \nJust tilt your device to put all the spots on the dog!";
			levelData.success = "CONGRATULATIONS! \nI knew you could do it!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			break;
		
		//	Round Table
		case	"puzzle_roundtable":			
			// Sets seven fields. failure and explaination give the same deduction, ending with the
			// seating order and the husband, while success gives none of it.
			levelData.currentLevelName = "ROUND TABLE";
			levelData.aim = "Mary and her husband have invited two other couple to dinner. The six of them sat at a round table. From the following clues can you place everybody correctly at the table and identify Mary's husband by putting the glass next to him. Then tap SUBMIT. Think carefully because I'll only give you chickens if you get this right the first time!";
			levelData.history = "Because circles have no beginning or end they make an interesting basis for logic puzzles. Indeed there have been many puzzles in which deducing the positions of people around a table has been the goal. Below is a clever variation by Sam Loyd from his famous Cyclopedia of Puzzles (1914), called the <i>'Merry Go Round Puzzle'</i>.";
			levelData.description = "Here's one to make your head spin! \nJust deduce where everyone sat at the round table!";
			levelData.failure = "Oh, no - you got it wrong! I'm afraid I can't give you any chickens! Let me explain the answer:\n\n From clue 2 we know that they sat around the table clockwise as follows: Mary's husband, woman, man, woman, man, Janet. From clue 4 we know Mary did not sit next to her husband, so the situation must be: Mary's husband, woman, man, Mary, man, Janet. The remaining woman must be Anne, which gives us: Mary's husband, Anne, man, Mary, man, Janet. Combining this with clue 1 we get: Mary's husband, Anne, man, Mary, Bob, Janet. From clue 3 we now know the complete order: Tom, Anne, John, Mary, Bob, Janet - but with Mary at the top of the table. From clue 4 we now know that Tom must be Mary's husband. ";
			levelData.success = "CONGRATULATIONS! \nYou are a genius!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			levelData.explaination = "From clue 2 we know that they sat around the table clockwise as follows: Mary's husband, woman, man, woman, man, Janet. From clue 4 we know Mary did not sit next to her husband, so the situation must be: Mary's husband, woman, man, Mary, man, Janet. The remaining woman must be Anne, which gives us: Mary's husband, Anne, man, Mary, man, Janet. Combining this with clue 1 we get: Mary's husband, Anne, man, Mary, Bob, Janet. From clue 3 we now know the complete order: Tom, Anne, John, Mary, Bob, Janet - but with Mary at the top of the table. From clue 4 we now know that Tom must be Mary's husband. ";
			break;
		
		// Dinner Party				
		case	"puzzle_dinnerparty":			
			// Sets failure and success but no explaination. Per the aim, 10 people sit (8 students
			// and 2 teachers), every 7th counted clockwise leaves, and the count restarts with the
			// next person. Counting the starter as seat 1, seats 7, 4, 2, 1, 3, 6, 10 and 5 leave
			// in turn, so seats 8 and 9 pay.
			levelData.currentLevelName = "DINNER";
			levelData.aim = "8 students are having dinner at an inn with 2 of their teachers. When the time comes to pay the students suggest counting clockwise around the table so that every 7th person leaves. When someone leaves the next person clockwise starts the counting again. The last 2 people remaining must pay for dinner. Of course the clever students have devised a method so that their two teachers end up paying!\n\nIf the teachers (in blue squares) are seated as shown just indicate who should start the counting so the teachers pay, by placing the glass in front of them and tapping SUBMIT. To figure this out count clockwise and simply remove every 7th person to one side. Tap my tail and RESTART as often as you like - but think before you tap SUBMIT because I will only give you chickens if you get this right the first time!";
			levelData.history = "This type of puzzle dates back to a grim event in ancient Roman times. Titus Flavius Josephus was a Jewish historian of the first century. During the Jewish-Roman war (66 - 73 CE) he got trapped in a cave with 40 Jewish soldiers surrounded by Romans. He recorded that, preferring suicide to capture, they decided to form a circle of 41 and kill each other by proceeding around it killing every third man and closing the circle's ranks until no one was left. Josephus, through cleverness or providence turned out to be in the safe spot in the circle and thus survived. This historical event became known as the Josephus Problem i.e. if the men are numbered 1 to 41 and the counting starts with 1 where do you stand in the circle to be the last man standing? Since then many more pleasant versions of this famous puzzle have been proposed, with our Dinner Puzzle being based on the French puzzle below from 1900 called Les Bourgeois Punis (Bourgeois Punished).";
			levelData.description = "Here's a type of puzzle that dates back to \nRoman times! Just help the students get a free dinner!";
			levelData.failure = "Oh, no - you got it wrong! \nI'm afraid I can't \ngive you any chickens! \nThis is who should start \nthe counting so the teachers \nget stuck paying for dinner:";
			levelData.success = "CONGRATULATIONS! \nYou are a genius! \nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			break;
		
		// Train of Thought	
		case	"puzzle09_trainofthought":			
			// Six fields, including the medal string. The aim fixes the end state: the train
			// heading west with carriage 1 still nearest the engine, through to carriage 6
			// furthest away.
			levelData.currentLevelName = "LOCOMOTION";
			levelData.aim = "At the start the train is heading east with the carriages in order from 1 to 6 behind it. The aim is to use the turntable to get the train heading west with the carriages again in order - i.e. with carriage 1 still nearest the engine through to carriage 6 furthest away.";
			levelData.history = "In the early days of railroads there were few turntables or sidings so shunting cargo around was often tricky. Hence a whole new category of puzzles was born - railway shunting puzzles. To the right is such a puzzle by Sam Loyd, and below is the beautiful antique shunting puzzle on which our puzzle is based. It was made out of tin plate in the late 19th century by Joseph Walker in Birmingham, England.";
			levelData.description = "Here's an antique train shunting puzzle! \nJust use the turntable to reverse the train's direction!";
			levelData.success = "CONGRATULATIONS! \nYou are a genius!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			levelData.worldGreatestPuzzleDescription = "Gold Medal Winner – My pick for the greatest sequence puzzle ever invented! Can you solve it?";

			break;
		
		// Monkey and Banana		
		case	"puzzle30_monkeyandbananas":			
			// Five shared fields. The aim hints that the pieces must be rearranged a lot before
			// the monkey moves.
			levelData.currentLevelName = "MONKEY";
			levelData.aim = "Just get the monkey to the bananas in the bottom right corner. Sounds easy? This is actually a very tricky puzzle, but you can do it! Here's a hint - you need to rearrange the pieces a lot before you move the monkey!";
			levelData.history = "This puzzle was originally called Tit-Bits Teaser No. 4, which was the best of a whole series of wooden traffic jam puzzles published in the US and UK in the early 1930's. These were some of the first puzzles to introduce L-shaped pieces which made sliding block puzzles significantly trickier. The aim was to move your 'car' from the top left corner to the bottom right corner avoiding all the other cars, trucks and buses on the road. Traffic jam puzzles have enjoyed renewed popularity in recent years since Thinkfun produced the brilliant hit puzzle Rush Hour created by Japan's most celebrated puzzle inventor Nob Yoshigahara.";
			levelData.description = "Here's a puzzle that may make a monkey out of you! \nJust get the monkey to the bananas!";
			levelData.success = "CONGRATULATIONS! \nI knew you could do it!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			break;

		// Climbing Monkey				
		case	"puzzle_climbingmonkey":			
			// No history. failure, success and explaination share one long explanation of equal
			// masses on a frictionless pulley. Its closing figure: climbing 2 feet of rope raises
			// the monkey 1 foot, the same effort as climbing 2 feet on a fixed rope, because it
			// lifts twice its weight.
			levelData.currentLevelName = "CLIMBING MONKEY";
			levelData.aim = "Here's a classic science puzzle coming up - but think carefully before you answer because I'll only give you chickens if you get it right the first time! ";
			levelData.description = "A science puzzle - what happens \nwhen the monkey climbs the rope?";
			levelData.failure = "Oh no, you got it wrong - I'm so disappointed! I'm afraid I just can't give you any chickens for this one... This famous puzzle was proposed by Lewis Carroll, the author of Alice in Wonderland. The answer is that, if the pulley is frictionless, as the monkey climbs the weight will GO UP by the same amount. Thus, if the monkey and the weight are initially at the same height, they will always be at the same height no matter what the monkey does. For example, they will both fall if the monkey lets go of the rope, and both stop at the same height if the monkey grabs the rope again. The reason is that all the forces acting on the monkey and the weight are exactly equal. There are in fact only two forces acting on each body - the downward pull of gravity and the upward tension of the rope. The downward pull is equal because the two bodies have the same mass and the rope consequently exerts the same upward tension on them both. When the same forces act on bodies of equal mass their motions will mirror each other. From the monkey's perspective, climbing up 2 feet of rope will get him only 1 foot higher from the ground but will require as much effort as would be necessary to climb 2 feet on a stationary rope. This is because it is lifting twice its own weight up 1 foot, which is as difficult as lifting just itself up 2 feet. ";
			levelData.success = "Congratulations, you got it right! I knew you were clever! You win ##CHICKENREWARD## chickens! This famous puzzle was proposed by Lewis Carroll, the author of Alice in Wonderland. The answer is that, if the pulley is frictionless, as the monkey climbs the weight will GO UP by the same amount. Thus, if the monkey and the weight are initially at the same height, they will always be at the same height no matter what the monkey does. For example, they will both fall if the monkey lets go of the rope, and both stop at the same height if the monkey grabs the rope again. The reason is that all the forces acting on the monkey and the weight are exactly equal. There are in fact only two forces acting on each body - the downward pull of gravity and the upward tension of the rope. The downward pull is equal because the two bodies have the same mass and the rope consequently exerts the same upward tension on them both. When the same forces act on bodies of equal mass their motions will mirror each other. From the monkey's perspective, climbing up 2 feet of rope will get him only 1 foot higher from the ground but will require as much effort as would be necessary to climb 2 feet on a stationary rope. This is because it is lifting twice its own weight up 1 foot, which is as difficult as lifting just itself up 2 feet. ";
			levelData.explaination = "This famous puzzle was proposed by Lewis Carroll, the author of Alice in Wonderland. The answer is that, if the pulley is frictionless, as the monkey climbs the weight will GO UP by the same amount. Thus, if the monkey and the weight are initially at the same height, they will always be at the same height no matter what the monkey does. For example, they will both fall if the monkey lets go of the rope, and both stop at the same height if the monkey grabs the rope again. The reason is that all the forces acting on the monkey and the weight are exactly equal. There are in fact only two forces acting on each body - the downward pull of gravity and the upward tension of the rope. The downward pull is equal because the two bodies have the same mass and the rope consequently exerts the same upward tension on them both. When the same forces act on bodies of equal mass their motions will mirror each other. From the monkey's perspective, climbing up 2 feet of rope will get him only 1 foot higher from the ground but will require as much effort as would be necessary to climb 2 feet on a stationary rope. This is because it is lifting twice its own weight up 1 foot, which is as difficult as lifting just itself up 2 feet. ";
			break;
		
		// Impossible Triangle	
		case	"puzzle_impossible_triangle":			
			// Six fields, including the medal string, and no failure, so failure carries over. The
			// aim asks the player to tap the two buttons that best show the explanation.
			levelData.currentLevelName = "PARADOX";
			levelData.aim = "When you arrange the four coloured pieces as shown at the top they form a triangle. However, when you rearrange them as shown at the bottom they form the same triangle but now with a missing square! How can this be? The grid is accurately drawn. Where did the missing piece go? To answer just tap the TWO buttons that best show you understand what is going on!";
			levelData.history = "This puzzle is in fact just one of many 'geometrical vanishes' in which a mysterious missing area has to be explained. Such puzzles are closely related to the vanishing picture puzzles represented in this collection by the Party Puzzle. To the right is Sam Loyd's Gold Brick Puzzle in which part of a gold brick seems to vanish when the pieces are rearranged. Our puzzle was invented in 1953 by Paul Curry, a New York amateur magician, and is sometimes known as Curry's Paradox. He had the brilliant notion of rearranging the parts of a figure to form an identical figure but with a hole now inside it! Two other Curry Triangles are shown below. Rearranging the figure on the left leads to one missing square, whilst rearranging the figure on the right leads to two missing squares!";
			levelData.description = "Watch something impossible happen right \nbefore your eyes! Where did the missing square go?";
			levelData.success = "CONGRATULATIONS! \nI knew you could do it!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			levelData.worldGreatestPuzzleDescription = "Gold Medal Winner – My pick for the greatest paradox puzzle ever invented! Can you solve it?";
			break;
			
		// FlamingoPuzzle	
		case	"puzzle_flamingo":			
			// Sets success, and a failure using the shared out-of-time literal. The aim's tiers
			// are named SLOW, MEDIUM and FAST rather than EASY, MEDIUM and HARD.
			levelData.currentLevelName = "FLAMINGO";
			levelData.aim = "Just tilt your device to get all 5 pink balls - representing the flamingos - into the centre of the lake!\n\nSolve it on: \nSLOW for 30 chickens.\nMEDIUM for 40 more chickens.\nFAST for 70 more chickens!";
			levelData.history = "Our puzzle is based on a classic called <i>Pigs in Clover</i>. Hand made wooden rolling ball puzzles have been produced in England since as early as 1840. However, it was not until February 1889 when <i>Pigs in Clover</i> was produced by Charles Crandall in Pennsylvania USA that such puzzles became a craze. Crandall was a brilliant toy inventor who had already created many famous building block kits, but nothing compared to what was about to follow. Before long he was unable to keep up with orders in excess of 8,000 units per day. Everywhere people were playing the game. In March 1889 New York Senator Evarts took the puzzle into the US Senate chamber. It caused such a stir that a page was sent out to buy more for the other senators. US President Benjamin Harrison was even accused of playing the puzzle in the White House instead of attending to his duties. A cartoon in the New York Times at the time, shown here, depicts politicians plying the game. Despite a patent awarded to Crandall, the puzzle's popularity soon spread around the world where it was blatantly copied in many forms.";
			levelData.description = "Here's a colorful challenge! \nJust get all five flamingos into the centre of the lake!";
			levelData.success = "CONGRATULATIONS! \nYou are a genius!\n\nYou have won ##CHICKENREWARD## CHICKENS!\n\nNow let's see how you go on the next puzzle...";
			levelData.failure = "Oh no, you ran out of time - better luck next time!\n\nDo you want to try this puzzle again or choose another puzzle?";
			break;
		
		// Vortex
		case	"puzzle_vortex":			
			// Sets name, description, aim, history and failure, but no success, so success carries
			// over. Its description, aim, history and failure match the flamingo strings, except
			// that this history has no <i> tags and the aim has no space after 'Solve it on:'.
			levelData.currentLevelName = "Vortex";
			levelData.description = "Here's a colorful challenge! \nJust get all five flamingos into the centre of the lake!";
			levelData.aim = "Just tilt your device to get all 5 pink balls - representing the flamingos - into the centre of the lake!\n\nSolve it on:\nSLOW for 30 chickens.\nMEDIUM for 40 more chickens.\nFAST for 70 more chickens!";
			levelData.history = "Our puzzle is based on a classic called Pigs in Clover. Hand made wooden rolling ball puzzles have been produced in England since as early as 1840. However, it was not until February 1889 when Pigs in Clover was produced by Charles Crandall in Pennsylvania USA that such puzzles became a craze. Crandall was a brilliant toy inventor who had already created many famous building block kits, but nothing compared to what was about to follow. Before long he was unable to keep up with orders in excess of 8,000 units per day. Everywhere people were playing the game. In March 1889 New York Senator Evarts took the puzzle into the US Senate chamber. It caused such a stir that a page was sent out to buy more for the other senators. US President Benjamin Harrison was even accused of playing the puzzle in the White House instead of attending to his duties. A cartoon in the New York Times at the time, shown here, depicts politicians plying the game. Despite a patent awarded to Crandall, the puzzle's popularity soon spread around the world where it was blatantly copied in many forms.";
			levelData.failure = "Oh no, you ran out of time - better luck next time!\n\nDo you want to try this puzzle again or choose another puzzle?";
			break;

		// Reached by any ID that matches no label, including null and IDs differing only in case
		// or whitespace. Writes the '*MISSING TEXT*' marker to description, aim, failure and
		// success only. currentLevelName, history, explaination, the text sizes, the medal string
		// and askAFriendAim keep whatever the record held, so a name or history from an earlier
		// level can appear beside the markers.
		default:
			levelData.description = "*MISSING TEXT*";
			levelData.aim = "*MISSING TEXT*";
			levelData.failure = "*MISSING TEXT*";
			levelData.success = "*MISSING TEXT*";
			break;
		}
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
