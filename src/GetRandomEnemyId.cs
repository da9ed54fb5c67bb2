/*
 * Picks an enemy id at random from weighted tables. The table is chosen by a rare flag, two
 * pheromone flags and a level number. Get draws one integer roll from 0 to 9999 and walks a chain
 * of ascending thresholds: the first threshold the roll is below picks the id, so each bucket's
 * weight is its width out of 10000. The rare flag is tested first, then ownSuperRarePheromone,
 * then ownRarePheromone, so when several are true the earliest one decides. In the non-rare
 * branches each level first sets a fallback id that rolls past the chain's last threshold keep,
 * and from level 16 up the two highest rolls become id 60.
 */
using UnityEngine;
using System;

/// <summary>
/// Holds only the static Get method and no fields. It is called without an instance, and nothing
/// carries over from one call to the next.
/// </summary>
public class GetRandomEnemyId {

	/// <summary>
	/// Returns one id for one spawn roll. The flags only select which table is read and are not
	/// combined, so passing both pheromone flags as true gives the same result as passing
	/// ownSuperRarePheromone alone. In the non-rare branches mainCurrentLevel is matched exactly
	/// for 1 to 24 and by a range from 25 up; the rare branch splits only at 15. Any int is
	/// accepted. When editing a table, keep its thresholds ascending: a threshold at or below the
	/// one before it leaves that bucket unreachable.
	/// </summary>
	public static int Get(bool rare,  bool ownRarePheromone,  bool ownSuperRarePheromone, int mainCurrentLevel) {
		// Placeholder until a branch assigns. Each of the four top-level branches writes resultId
		// before any threshold is tested, so 0 is never returned.
		int resultId = 0;
		// Range with int arguments excludes its upper bound, so condition runs from 0 to 9999 and
		// a bucket one unit wide is a 0.01% chance. Every table and the late id 60 check read this
		// same roll, and nothing else is drawn. The bucket and the override are therefore tied
		// together: at level 25 and up, for example, the override only takes rolls that would
		// otherwise give id 22.
		int condition = UnityEngine.Random.Range (0, 10000);

		// Rare path. It ignores the exact level and uses one of six tables, picked by the
		// pheromone flags and by whether the level is at most 15. Each of these tables ends in a
		// plain else, so every roll from 0 to 9999 lands in a named bucket. The level fallback ids
		// of the other branches do not apply here.
		if (rare == true) {
			resultId = 4;
			// The super-rare pheromone outranks the rare one here as well, because it is tested
			// first.
			if (ownSuperRarePheromone == true) {
				// Levels 15 and below share this table, and so do 0 and negative values.
				if (mainCurrentLevel <= 15) {
					// Bucket widths: ids 4, 6, 7, 17 and 23 get 400 rolls each (4%). Ids 5, 11, 18
					// and 21 get 1500 each (15%). Id 13 gets 700, id 20 gets 1000, and id 24 gets
					// the last 300 (9700 to 9999). The widths sum to 10000. For example, a roll of
					// 3600 fails every test up to 3500 and lands in id 11, which covers 3500 to
					// 4999.
					if (condition < 400) {
						resultId = 4;
					} else if (condition < 800) {
						resultId = 6;
					} else if (condition < 1200) {
						resultId = 7;
					} else if (condition < 1600) {
						resultId = 17;
					} else if (condition < 2000) {
						resultId = 23;
					} else if (condition < 3500) {
						resultId = 5;
					} else if (condition < 5000) {
						resultId = 11;
					} else if (condition < 6500) {
						resultId = 18;
					} else if (condition < 8000) {
						resultId = 21;
					} else if (condition < 8700) {
						// Id 13 covers 8000 to 8699 here, 700 rolls. It gets 525 with the rare
						// pheromone and 350 with neither, so this flag doubles its share compared
						// with no pheromone.
						resultId = 13;
					} else if (condition < 9700) {
						resultId = 20;
					} else {
						resultId = 24;
					}
				} else {
					// Level 16 and up: ids 34, 41 and 48 take 2200, 2400 and 2400 rolls. Ids 37,
					// 40, 42 and 46 take 500 each, 44 and 49 take 400 each, and 38 takes 200. A
					// roll of 5000 passes 2200, 2700, 2900 and 3400, then falls under 5800 and
					// returns 41.
					if (condition < 2200) {
						resultId = 34;
					} else if (condition < 2700) {
						resultId = 37;
					} else if (condition < 2900) {
						resultId = 38;
					} else if (condition < 3400) {
						resultId = 40;
					} else if (condition < 5800) {
						resultId = 41;
					} else if (condition < 6300) {
						resultId = 42;
					} else if (condition < 6700) {
						resultId = 44;
					} else if (condition < 7200) {
						resultId = 46;
					} else if (condition < 9600) {
						resultId = 48;
					} else {
						resultId = 49;
					}
				}
			} else if (ownRarePheromone ==true) {
				if (mainCurrentLevel <= 15) {
					// Compared with the super-rare table, ids 4, 6, 7, 17 and 23 double to 800
					// rolls each, while 5, 11, 18 and 21 shrink from 1500 to 1125 each. The uneven
					// thresholds come from those widths, for example 4000 + 1125 = 5125.
					if (condition < 800) {
						resultId = 4;
					} else if (condition < 1600) {
						resultId = 6;
					} else if (condition < 2400) {
						resultId = 7;
					} else if (condition < 3200) {
						resultId = 17;
					} else if (condition < 4000) {
						resultId = 23;
					} else if (condition < 5125) {
						resultId = 5;
					} else if (condition < 6250) {
						resultId = 11;
					} else if (condition < 7375) {
						resultId = 18;
					} else if (condition < 8500) {
						resultId = 21;
					} else if (condition < 9025) {
						// Id 13 covers 8500 to 9024 (525 rolls), id 20 covers 9025 to 9774 (750),
						// and id 24 takes the last 225.
						resultId = 13;
					} else if (condition < 9775) {
						resultId = 20;
					}else {
						resultId = 24;
					}
				}else {
					// Level 16 and up with the rare pheromone: 34 takes 1650 rolls, and 41 and 48
					// take 1800 each. Ids 37, 40, 42 and 46 take 1000 each, 44 and 49 take 300
					// each, and 38 takes 150. Against the super-rare table, weight moves from 34,
					// 41, 48 and 49 toward 37, 40, 42 and 46.
					if (condition < 1650) {
						resultId = 34;
					} else if (condition < 2650) {
						resultId = 37;
					} else if (condition < 2800) {
						resultId = 38;
					} else if (condition < 3800) {
						resultId = 40;
					} else if (condition < 5600) {
						resultId = 41;
					} else if (condition < 6600) {
						resultId = 42;
					} else if (condition < 6900) {
						resultId = 44;
					} else if (condition < 7900) {
						resultId = 46;
					} else if (condition < 9700) {
						resultId = 48;
					} else {
						resultId = 49;
					}
				}
			} else { 
				// No pheromone, level 15 or below: ids 4, 6, 7, 17 and 23 rise to 1200 rolls each,
				// and 5, 11, 18 and 21 drop to 750 each. The first five buckets then cover 0 to
				// 5999, 60% of rolls, against 20% with the super-rare pheromone.
				if (mainCurrentLevel <= 15) {
					if (condition < 1200) {
						resultId = 4;
					} else if (condition < 2400) {
						resultId = 6;
					} else if (condition < 3600) {
						resultId = 7;
					} else if (condition < 4800) {
						resultId = 17;
					} else if (condition < 6000) {
						resultId = 23;
					} else if (condition < 6750) {
						resultId = 5;
					} else if (condition < 7500) {
						resultId = 11;
					} else if (condition < 8250) {
						resultId = 18;
					} else if (condition < 9000) {
						resultId = 21;
					} else if (condition < 9350) {
						// Ids 13, 20 and 24 get 350, 500 and 150 rolls, the smallest shares of the
						// three tables for level 15 and below.
						resultId = 13;
					} else if (condition < 9850) {
						resultId = 20;
					} else {
						resultId = 24;
					}
				} else {
					// No pheromone, level 16 and up: 37, 40, 42 and 46 take 1500 rolls each. Id 34
					// takes 1100, 41 and 48 take 1200 each, 44 and 49 take 200 each, and 38 takes
					// 100. A roll of 2650 is past 2600 and under 2700, so it returns 38.
					if (condition < 1100) {
						resultId = 34;
					} else if (condition < 2600) {
						resultId = 37;
					} else if (condition < 2700) {
						resultId = 38;
					} else if (condition < 4200) {
						resultId = 40;
					} else if (condition < 5400) {
						resultId = 41;
					} else if (condition < 6900) {
						resultId = 42;
					} else if (condition < 7100) {
						resultId = 44;
					} else if (condition < 8600) {
						resultId = 46;
					} else if (condition < 9800) {
						resultId = 48;
					} else {
						resultId = 49;
					}
				}
			}
		} else if (ownSuperRarePheromone == true) {
			// Non-rare with the super-rare pheromone. 26 is the fallback for levels 1 to 5 and
			// stays when the roll passes the level's last threshold. A level of 0 or below matches
			// no branch below and also returns 26. Levels 6 and up overwrite this value with their
			// own fallback before their chain runs.
			resultId = 26;
			if (mainCurrentLevel == 1){
				if (condition < 100) {
				}
			} else if (mainCurrentLevel == 2) {		
				// Level 2 is the same in all three non-rare branches. Rolls 0 to 499 give 1 (5%),
				// 500 to 799 give 2 (3%), 800 to 999 give 3 (2%), and the other 9000 rolls keep
				// 26.
				if (condition < 500) {
					resultId = 1;
				} else if (condition < 800) {
					resultId = 2;
				} else if (condition < 1000) {
					resultId = 3;
				}
			} else if (mainCurrentLevel == 3){		
				// Level 3 adds ids 4 and 5: 4 takes 600 rolls and 5 takes 250. Ids 1, 2 and 3
				// shrink to 50 each, all still inside the first 1000 rolls; the rest keep 26.
				if (condition < 600) {
					resultId = 4;
				} else if (condition < 850) {
					resultId = 5;
				} else if (condition < 900) {
					resultId = 1;
				} else if (condition < 950) {
					resultId = 2;
				} else if (condition < 1000) {
					resultId = 3;
				}
			} else if (mainCurrentLevel == 4){		
				// From level 4 on, ids 4, 5, 6 and 7 come first with 71, 60, 39 and 66 rolls,
				// ending at 235. Later levels in this branch up to 15 keep these widths and append
				// new ids after them. Here id 1 takes 236 to 299 (64 rolls), 2 takes 300 and 3
				// takes 400, and 26 keeps the other 9000.
				if (condition < 71) {
					resultId = 4;
				} else if (condition < 131) {
					resultId = 5;
				} else if (condition < 170) {
					resultId = 6;
				} else if (condition < 236) {
					resultId = 7;
				} else if (condition < 300) {
					resultId = 1;
				} else if (condition < 600) {
					resultId = 2;
				} else if (condition < 1000) {
					resultId = 3;
				}
			} else if (mainCurrentLevel == 5){		
				// Level 5 keeps id 1 at 64 rolls and narrows 2 and 3 to 100 each. It adds 8 (500
				// to 699) and 9 (700 to 999).
				if (condition < 71) {
					resultId = 4;
				} else if (condition < 131) {
					resultId = 5;
				} else if (condition < 170) {
					resultId = 6;
				} else if (condition < 236) {
					resultId = 7;
				} else if (condition < 300) {
					resultId = 1;
				} else if (condition < 400) {
					resultId = 2;
				} else if (condition < 500) {
					resultId = 3;
				} else if (condition < 700) {
					resultId = 8;
				} else if (condition < 1000) {
					resultId = 9;
				}
			} else if (mainCurrentLevel == 6){		
				// Levels 6 to 9 use 27 as the fallback, which keeps rolls 1000 to 9999, 90% of
				// them.
				resultId = 27;
				if (condition < 71) {
					resultId = 4;
				} else if (condition < 131) {
					resultId = 5;
				} else if (condition < 170) {
					resultId = 6;
				} else if (condition < 236) {
					resultId = 7;
				} else if(condition < 271) {
					resultId = 11;
				} else if (condition < 300) {
					resultId = 1;
				} else if (condition < 400) {
					resultId = 2;
				} else if (condition < 500) {
					resultId = 3;
				} else if (condition < 600) {
					resultId = 8;
				} else if (condition < 800) {
					resultId = 9;
				} else if (condition < 1000) {
					resultId = 10;
				}
			} else if (mainCurrentLevel == 7){		
				// Level 7 widens id 1 to 271 to 349 and appends 12, which takes 800 to 999.
				resultId = 27;
				if (condition < 71) {
					resultId = 4;
				} else if (condition < 131) {
					resultId = 5;
				} else if (condition < 170) {
					resultId = 6;
				} else if (condition < 236) {
					resultId = 7;
				} else if(condition < 271) {
					resultId = 11;
				} else if (condition < 350) {
					resultId = 1;
				} else if (condition < 450) {
					resultId = 2;
				} else if (condition < 550) {
					resultId = 3;
				} else if (condition < 650) {
					resultId = 8;
				} else if (condition < 700) {
					resultId = 9;
				} else if (condition < 800) {
					resultId = 10;
				} else if (condition < 1000) {
					resultId = 12;
				}
			} else if (mainCurrentLevel == 8){		
				// Level 8 adds 13 right after 11 (271 to 300, 30 rolls). Ids 1, 2, 3, 8, 9 and 10
				// get about 50 rolls each, 12 gets 150, and the new id 14 gets 250.
				resultId = 27;
				if (condition < 71) {
					resultId = 4;
				} else if (condition < 131) {
					resultId = 5;
				} else if (condition < 170) {
					resultId = 6;
				} else if (condition < 236) {
					resultId = 7;
				} else if(condition < 271) {
					resultId = 11;
				} else if(condition < 301) {
					resultId = 13;
				} else if (condition < 350) {
					resultId = 1;
				} else if (condition < 400) {
					resultId = 2;
				} else if (condition < 450) {
					resultId = 3;
				} else if (condition < 500) {
					resultId = 8;
				} else if (condition < 550) {
					resultId = 9;
				} else if (condition < 600) {
					resultId = 10;
				} else if (condition < 750) {
					resultId = 12;
				} else if (condition < 1000) {
					resultId = 14;
				}
			} else if (mainCurrentLevel == 9){		
				// Level 9 matches level 8, except that 14 ends at 919 and the new id 15 takes 920
				// to 999.
				resultId = 27;
				if (condition < 71) {
					resultId = 4;
				} else if (condition < 131) {
					resultId = 5;
				} else if (condition < 170) {
					resultId = 6;
				} else if (condition < 236) {
					resultId = 7;
				} else if(condition < 271) {
					resultId = 11;
				} else if(condition < 301) {
					resultId = 13;
				} else if (condition < 350) {
					resultId = 1;
				} else if (condition < 400) {
					resultId = 2;
				} else if (condition < 450) {
					resultId = 3;
				} else if (condition < 500) {
					resultId = 8;
				} else if (condition < 550) {
					resultId = 9;
				} else if (condition < 600) {
					resultId = 10;
				} else if (condition < 750) {
					resultId = 12;
				} else if (condition < 920) {
					resultId = 14;
				} else if (condition < 1000) {
					resultId = 15;
				}
			} else if (mainCurrentLevel == 10){		
				// Levels 10 to 13 use 28 as the fallback for rolls 1000 and up. Id 17 joins the
				// leading block at 301 to 351 (51 rolls), and the tail gains 16, which takes 940
				// to 999.
				resultId = 28;
				if (condition < 71) {
					resultId = 4;
				} else if (condition < 131) {
					resultId = 5;
				} else if (condition < 170) {
					resultId = 6;
				} else if (condition < 236) {
					resultId = 7;
				} else if(condition < 271) {
					resultId = 11;
				} else if(condition < 301) {
					resultId = 13;
				} else if(condition < 352) {
					resultId = 17;
				} else if (condition < 400) {
					resultId = 1;
				} else if (condition < 450) {
					resultId = 2;
				} else if (condition < 500) {
					resultId = 3;
				} else if (condition < 550) {
					resultId = 8;
				} else if (condition < 600) {
					resultId = 9;
				} else if (condition < 650) {
					resultId = 10;
				} else if (condition < 756) {
					resultId = 12;
				} else if (condition < 890) {
					resultId = 14;
				} else if (condition < 940) {
					resultId = 15;
				} else if (condition < 1000) {
					resultId = 16;
				}
			} else if (mainCurrentLevel == 11){		
				// Level 11 appends 18 to the leading block (352 to 401) and adds 19 for 900 to
				// 999. Ids 1 to 16 then get about 50 rolls each.
				resultId = 28;
				if (condition < 71) {
					resultId = 4;
				} else if (condition < 131) {
					resultId = 5;
				} else if (condition < 170) {
					resultId = 6;
				} else if (condition < 236) {
					resultId = 7;
				} else if(condition < 271) {
					resultId = 11;
				} else if(condition < 301) {
					resultId = 13;
				} else if(condition < 352) {
					resultId = 17;
				} else if(condition < 402) {
					resultId = 18;
				} else if (condition < 450) {
					resultId = 1;
				} else if (condition < 500) {
					resultId = 2;
				} else if (condition < 550) {
					resultId = 3;
				} else if (condition < 600) {
					resultId = 8;
				} else if (condition < 650) {
					resultId = 9;
				} else if (condition < 700) {
					resultId = 10;
				} else if (condition < 750) {
					resultId = 12;
				} else if (condition < 800) {
					resultId = 14;
				} else if (condition < 850) {
					resultId = 15;
				} else if (condition < 900) {
					resultId = 16;
				} else if (condition < 1000) {
					resultId = 19;
				}
			} else if (mainCurrentLevel == 12){		
				// Level 12 adds 20 (402 to 431) and 21 (432 to 491) to the leading block. This
				// squeezes ids 1 to 12 to about 30 rolls each, and 14, 15, 16 and 19 take the rest
				// up to 999.
				resultId = 28;
				if (condition < 71) {
					resultId = 4;
				} else if (condition < 131) {
					resultId = 5;
				} else if (condition < 170) {
					resultId = 6;
				} else if (condition < 236) {
					resultId = 7;
				} else if(condition < 271) {
					resultId = 11;
				} else if(condition < 301) {
					resultId = 13;
				} else if(condition < 352) {
					resultId = 17;
				} else if(condition < 402) {
					resultId = 18;
				} else if(condition < 432) {
					resultId = 20;
				} else if(condition < 492) {
					resultId = 21;
				} else if (condition < 520) {
					resultId = 1;
				} else if (condition < 550) {
					resultId = 2;
				} else if (condition < 580) {
					resultId = 3;
				} else if (condition < 610) {
					resultId = 8;
				} else if (condition < 640) {
					resultId = 9;
				} else if (condition < 670) {
					resultId = 10;
				} else if (condition < 700) {
					resultId = 12;
				} else if (condition < 740) {
					resultId = 14;
				} else if (condition < 840) {
					resultId = 15;
				} else if (condition < 900) {
					resultId = 16;
				} else if (condition < 1000) {
					resultId = 19;
				}
			} else if (mainCurrentLevel == 13){		
				// Level 13 adds 23 with 99 rolls (492 to 590) and puts 22 at the end (932 to 999).
				// Ids 1 to 14 get about 20 rolls each.
				resultId = 28;
				if (condition < 71) {
					resultId = 4;
				} else if (condition < 131) {
					resultId = 5;
				} else if (condition < 170) {
					resultId = 6;
				} else if (condition < 236) {
					resultId = 7;
				} else if(condition < 271) {
					resultId = 11;
				} else if(condition < 301) {
					resultId = 13;
				} else if(condition < 352) {
					resultId = 17;
				} else if(condition < 402) {
					resultId = 18;
				} else if(condition < 432) {
					resultId = 20;
				} else if(condition < 492) {
					resultId = 21;
				} else if(condition < 591) {
					resultId = 23;
				} else if (condition < 610) {
					resultId = 1;
				} else if (condition < 630) {
					resultId = 2;
				} else if (condition < 650) {
					resultId = 3;
				} else if (condition < 670) {
					resultId = 8;
				} else if (condition < 690) {
					resultId = 9;
				} else if (condition < 710) {
					resultId = 10;
				} else if (condition < 730) {
					resultId = 12;
				} else if (condition < 750) {
					resultId = 14;
				} else if (condition < 794) {
					resultId = 15;
				} else if (condition < 863) {
					resultId = 16;
				} else if (condition < 932) {
					resultId = 19;
				} else if (condition < 1000) {
					resultId = 22;
				}
			} else if (mainCurrentLevel == 14 || mainCurrentLevel == 15){		
				// Levels 14 and 15 share a table whose last bucket ends at 10000, so every roll
				// lands in a bucket. The leading block gains 24 (591 to 650), and the buckets
				// after it stretch across the whole rest of the range.
				resultId = 1;
				if (condition < 71) {
					resultId = 4;
				} else if (condition < 131) {
					resultId = 5;
				} else if (condition < 170) {
					resultId = 6;
				} else if (condition < 236) {
					resultId = 7;
				} else if(condition < 271) {
					resultId = 11;
				} else if(condition < 301) {
					resultId = 13;
				} else if(condition < 352) {
					resultId = 17;
				} else if(condition < 402) {
					resultId = 18;
				} else if(condition < 432) {
					resultId = 20;
				} else if(condition < 492) {
					resultId = 21;
				} else if(condition < 591) {
					resultId = 23;
				} else if(condition < 651) {
					resultId = 24;
				} else if (condition < 1400) {
					resultId = 1;
				} else if (condition < 2200) {
					resultId = 2;
				} else if (condition < 2900) {
					resultId = 3;
				} else if (condition < 3600) {
					resultId = 8;
				} else if (condition < 4400) {
					resultId = 9;
				} else if (condition < 5200) {
					resultId = 10;
				} else if (condition < 6000) {
					resultId = 12;
				} else if (condition < 6800) {
					resultId = 14;
				} else if (condition < 7600) {
					resultId = 15;
				} else if (condition < 8400) {
					resultId = 16;
				} else if (condition < 9200) {
					resultId = 19;
				} else if (condition < 10000) {
					resultId = 22;
				}
			} else if (mainCurrentLevel == 16){		
				// Levels 16 and 17 fall back to 56 for rolls 1500 to 9999, 85% of them. The
				// exceptions are 9998 and 9999, which the check after the chain turns into 60.
				resultId = 56;
				 // From level 16 the leading block has smaller widths. Id 4 takes 29; 5, 11, 18
				 // and 21 take 25 each; 6, 7, 17 and 23 take 30 each; 13, 20 and 24 take 10 each.
				 // The block ends at 278, and the same widths repeat for every level from 16 up in
				 // this branch.
				 if (condition < 29) {
					resultId = 4;
				} else if (condition < 54) {
					resultId = 5;
				} else if (condition < 84) {
					resultId = 6;
				} else if (condition < 114) {
					resultId = 7;
				} else if(condition < 139) {
					resultId = 11;
				} else if(condition < 149) {
					resultId = 13;
				} else if(condition < 179) {
					resultId = 17;
				} else if(condition < 204) {
					resultId = 18;
				} else if(condition < 214) {
					resultId = 20;
				} else if(condition < 239) {
					resultId = 21;
				} else if(condition < 269) {
					resultId = 23;
				} else if(condition < 279) {
					resultId = 24;
				} else if (condition < 302) {
					resultId = 1;
				} else if (condition < 320) {
					resultId = 2;
				} else if (condition < 338) {
					resultId = 3;
				} else if (condition < 356) {
					resultId = 8;
				} else if (condition < 374) {
					resultId = 9;
				} else if (condition < 392) {
					resultId = 10;
				} else if (condition < 410) {
					resultId = 12;
				} else if (condition < 428) {
					resultId = 14;
				} else if (condition < 446) {
					resultId = 15;
				} else if (condition < 464) {
					resultId = 16;
				} else if (condition < 482) {
					resultId = 19;
				} else if (condition < 500) {
					resultId = 22;
				} else if (condition < 1000) {
					resultId = 31;
				} else if (condition < 1500) {
					resultId = 32;
				}
			} else if (mainCurrentLevel == 17){		
				// Level 17 keeps the same first 500 rolls. It splits 500 to 1499 among 34 (25
				// rolls), 31 (225), and 32, 33 and 35 (250 each).
				resultId = 56;
					 if (condition < 29) {
					resultId = 4;
				} else if (condition < 54) {
					resultId = 5;
				} else if (condition < 84) {
					resultId = 6;
				} else if (condition < 114) {
					resultId = 7;
				} else if(condition < 139) {
					resultId = 11;
				} else if(condition < 149) {
					resultId = 13;
				} else if(condition < 179) {
					resultId = 17;
				} else if(condition < 204) {
					resultId = 18;
				} else if(condition < 214) {
					resultId = 20;
				} else if(condition < 239) {
					resultId = 21;
				} else if(condition < 269) {
					resultId = 23;
				} else if(condition < 279) {
					resultId = 24;
				} else if (condition < 302) {
					resultId = 1;
				} else if (condition < 320) {
					resultId = 2;
				} else if (condition < 338) {
					resultId = 3;
				} else if (condition < 356) {
					resultId = 8;
				} else if (condition < 374) {
					resultId = 9;
				} else if (condition < 392) {
					resultId = 10;
				} else if (condition < 410) {
					resultId = 12;
				} else if (condition < 428) {
					resultId = 14;
				} else if (condition < 446) {
					resultId = 15;
				} else if (condition < 464) {
					resultId = 16;
				} else if (condition < 482) {
					resultId = 19;
				} else if (condition < 500) {
					resultId = 22;
				} else if (condition < 525) {
					resultId = 34;
				} else if (condition < 750) {
					resultId = 31;
				} else if (condition < 1000) {
					resultId = 32;
				} else if (condition < 1250) {
					resultId = 33;
				} else if (condition < 1500) {
					resultId = 35;
				}
			} 
		else if (mainCurrentLevel == 18){		
				// Levels 18 and 19 fall back to 57. Level 18 divides 525 to 1499 among 31 (175
				// rolls) and 32, 33, 35 and 36 (200 each).
				resultId = 57;
				 if (condition < 29) {
					resultId = 4;
				} else if (condition < 54) {
					resultId = 5;
				} else if (condition < 84) {
					resultId = 6;
				} else if (condition < 114) {
					resultId = 7;
				} else if(condition < 139) {
					resultId = 11;
				} else if(condition < 149) {
					resultId = 13;
				} else if(condition < 179) {
					resultId = 17;
				} else if(condition < 204) {
					resultId = 18;
				} else if(condition < 214) {
					resultId = 20;
				} else if(condition < 239) {
					resultId = 21;
				} else if(condition < 269) {
					resultId = 23;
				} else if(condition < 279) {
					resultId = 24;
				} else if (condition < 302) {
					resultId = 1;
				} else if (condition < 320) {
					resultId = 2;
				} else if (condition < 338) {
					resultId = 3;
				} else if (condition < 356) {
					resultId = 8;
				} else if (condition < 374) {
					resultId = 9;
				} else if (condition < 392) {
					resultId = 10;
				} else if (condition < 410) {
					resultId = 12;
				} else if (condition < 428) {
					resultId = 14;
				} else if (condition < 446) {
					resultId = 15;
				} else if (condition < 464) {
					resultId = 16;
				} else if (condition < 482) {
					resultId = 19;
				} else if (condition < 500) {
					resultId = 22;
				} else if (condition < 525) {
					resultId = 34;
				} else if (condition < 700) {
					resultId = 31;
				} else if (condition < 900) {
					resultId = 32;
				} else if (condition < 1100) {
					resultId = 33;
				} else if (condition < 1300) {
					resultId = 35;
				} else if (condition < 1500) {
					resultId = 36;
				}
			} else if (mainCurrentLevel == 19){		
					// Level 19 inserts 37 (525 to 560, 36 rolls) and 38 (561 to 570, 10 rolls)
					// after 34. This shortens 31 to 571 to 729.
					resultId = 57;
					 if (condition < 29) {
					resultId = 4;
				} else if (condition < 54) {
					resultId = 5;
				} else if (condition < 84) {
					resultId = 6;
				} else if (condition < 114) {
					resultId = 7;
				} else if(condition < 139) {
					resultId = 11;
				} else if(condition < 149) {
					resultId = 13;
				} else if(condition < 179) {
					resultId = 17;
				} else if(condition < 204) {
					resultId = 18;
				} else if(condition < 214) {
					resultId = 20;
				} else if(condition < 239) {
					resultId = 21;
				} else if(condition < 269) {
					resultId = 23;
				} else if(condition < 279) {
					resultId = 24;
				} else if (condition < 302) {
					resultId = 1;
				} else if (condition < 320) {
					resultId = 2;
				} else if (condition < 338) {
					resultId = 3;
				} else if (condition < 356) {
					resultId = 8;
				} else if (condition < 374) {
					resultId = 9;
				} else if (condition < 392) {
					resultId = 10;
				} else if (condition < 410) {
					resultId = 12;
				} else if (condition < 428) {
					resultId = 14;
				} else if (condition < 446) {
					resultId = 15;
				} else if (condition < 464) {
					resultId = 16;
				} else if (condition < 482) {
					resultId = 19;
				} else if (condition < 500) {
					resultId = 22;
				} else if (condition < 525) {
					resultId = 34;
				} else if (condition < 561) {
					resultId = 37;
				} else if (condition < 571) {
					resultId = 38;
				} else if (condition < 730) {
					resultId = 31;
				} else if (condition < 900) {
					resultId = 32;
				} else if (condition < 1100) {
					resultId = 33;
				} else if (condition < 1300) {
					resultId = 35;
				} else if (condition < 1500) {
					resultId = 36;
				}
			} else if (mainCurrentLevel == 20){		
					// Levels 20 and 21 fall back to 58. Level 20 adds 40 at 571 to 612 (42 rolls)
					// and a 39 bucket at 1300 to 1499, with 31 narrowed to 613 to 699.
					resultId = 58;
					if (condition < 29) {
					resultId = 4;
				} else if (condition < 54) {
					resultId = 5;
				} else if (condition < 84) {
					resultId = 6;
				} else if (condition < 114) {
					resultId = 7;
				} else if(condition < 139) {
					resultId = 11;
				} else if(condition < 149) {
					resultId = 13;
				} else if(condition < 179) {
					resultId = 17;
				} else if(condition < 204) {
					resultId = 18;
				} else if(condition < 214) {
					resultId = 20;
				} else if(condition < 239) {
					resultId = 21;
				} else if(condition < 269) {
					resultId = 23;
				} else if(condition < 279) {
					resultId = 24;
				} else if (condition < 302) {
					resultId = 1;
				} else if (condition < 320) {
					resultId = 2;
				} else if (condition < 338) {
					resultId = 3;
				} else if (condition < 356) {
					resultId = 8;
				} else if (condition < 374) {
					resultId = 9;
				} else if (condition < 392) {
					resultId = 10;
				} else if (condition < 410) {
					resultId = 12;
				} else if (condition < 428) {
					resultId = 14;
				} else if (condition < 446) {
					resultId = 15;
				} else if (condition < 464) {
					resultId = 16;
				} else if (condition < 482) {
					resultId = 19;
				} else if (condition < 500) {
					resultId = 22;
				} else if (condition < 525) {
					resultId = 34;
				} else if (condition < 561) {
					resultId = 37;
				} else if (condition < 571) {
					resultId = 38;
				} else if (condition < 613) {
					resultId = 40;
				} else if (condition < 700) {
					resultId = 31;
				} else if (condition < 800) {
					resultId = 32;
				} else if (condition < 900) {
					resultId = 33;
				} else if (condition < 1100) {
					resultId = 35;
				} else if (condition < 1300) {
					resultId = 36;
				} else if (condition < 1500) {
					resultId = 39;
				}
			} else if (mainCurrentLevel == 21){		
					// Level 21 adds 41 (613 to 652) and 42 (653 to 688). Ids 36 and 39 then take
					// 225 rolls each at the end.
					resultId = 58;
					if (condition < 29) {
					resultId = 4;
				} else if (condition < 54) {
					resultId = 5;
				} else if (condition < 84) {
					resultId = 6;
				} else if (condition < 114) {
					resultId = 7;
				} else if(condition < 139) {
					resultId = 11;
				} else if(condition < 149) {
					resultId = 13;
				} else if(condition < 179) {
					resultId = 17;
				} else if(condition < 204) {
					resultId = 18;
				} else if(condition < 214) {
					resultId = 20;
				} else if(condition < 239) {
					resultId = 21;
				} else if(condition < 269) {
					resultId = 23;
				} else if(condition < 279) {
					resultId = 24;
				} else if (condition < 302) {
					resultId = 1;
				} else if (condition < 320) {
					resultId = 2;
				} else if (condition < 338) {
					resultId = 3;
				} else if (condition < 356) {
					resultId = 8;
				} else if (condition < 374) {
					resultId = 9;
				} else if (condition < 392) {
					resultId = 10;
				} else if (condition < 410) {
					resultId = 12;
				} else if (condition < 428) {
					resultId = 14;
				} else if (condition < 446) {
					resultId = 15;
				} else if (condition < 464) {
					resultId = 16;
				} else if (condition < 482) {
					resultId = 19;
				} else if (condition < 500) {
					resultId = 22;
				} else if (condition < 525) {
					resultId = 34;
				} else if (condition < 561) {
					resultId = 37;
				} else if (condition < 571) {
					resultId = 38;
				} else if (condition < 613) {
					resultId = 40;
				} else if (condition < 653) {
					resultId = 41;
				} else if (condition < 689) {
					resultId = 42;
				} else if (condition < 770) {
					resultId = 31;
				} else if (condition < 850) {
					resultId = 32;
				} else if (condition < 950) {
					resultId = 33;
				} else if (condition < 1050) {
					resultId = 35;
				} else if (condition < 1275) {
					resultId = 36;
				} else if (condition < 1500) {
					resultId = 39;
				}
			} else if (mainCurrentLevel == 22){		
					// Levels 22 to 24 fall back to 59. Level 22 adds 44 (689 to 713) and fills
					// 1100 to 1499 with 43 and 45 at 200 rolls each.
					resultId = 59;
					if (condition < 29) {
					resultId = 4;
				} else if (condition < 54) {
					resultId = 5;
				} else if (condition < 84) {
					resultId = 6;
				} else if (condition < 114) {
					resultId = 7;
				} else if(condition < 139) {
					resultId = 11;
				} else if(condition < 149) {
					resultId = 13;
				} else if(condition < 179) {
					resultId = 17;
				} else if(condition < 204) {
					resultId = 18;
				} else if(condition < 214) {
					resultId = 20;
				} else if(condition < 239) {
					resultId = 21;
				} else if(condition < 269) {
					resultId = 23;
				} else if(condition < 279) {
					resultId = 24;
				} else if (condition < 302) {
					resultId = 1;
				} else if (condition < 320) {
					resultId = 2;
				} else if (condition < 338) {
					resultId = 3;
				} else if (condition < 356) {
					resultId = 8;
				} else if (condition < 374) {
					resultId = 9;
				} else if (condition < 392) {
					resultId = 10;
				} else if (condition < 410) {
					resultId = 12;
				} else if (condition < 428) {
					resultId = 14;
				} else if (condition < 446) {
					resultId = 15;
				} else if (condition < 464) {
					resultId = 16;
				} else if (condition < 482) {
					resultId = 19;
				} else if (condition < 500) {
					resultId = 22;
				} else if (condition < 525) {
					resultId = 34;
				} else if (condition < 561) {
					resultId = 37;
				} else if (condition < 571) {
					resultId = 38;
				} else if (condition < 613) {
					resultId = 40;
				} else if (condition < 653) {
					resultId = 41;
				} else if (condition < 689) {
					resultId = 42;
				} else if (condition < 714) {
					resultId = 44;
				} else if (condition < 760) {
					resultId = 31;
				} else if (condition < 800) {
					resultId = 32;
				} else if (condition < 840) {
					resultId = 33;
				} else if (condition < 900) {
					resultId = 35;
				} else if (condition < 1000) {
					resultId = 36;
				} else if (condition < 1100) {
					resultId = 39;
				} else if (condition < 1300) {
					resultId = 43;
				} else if (condition < 1500) {
					resultId = 45;
				}
			} else if (mainCurrentLevel == 23){		
					// Level 23 adds 46 with 69 rolls (714 to 782). The 43 and 45 buckets at the
					// top are unchanged.
					resultId = 59;
				if (condition < 29) {
					resultId = 4;
				} else if (condition < 54) {
					resultId = 5;
				} else if (condition < 84) {
					resultId = 6;
				} else if (condition < 114) {
					resultId = 7;
				} else if(condition < 139) {
					resultId = 11;
				} else if(condition < 149) {
					resultId = 13;
				} else if(condition < 179) {
					resultId = 17;
				} else if(condition < 204) {
					resultId = 18;
				} else if(condition < 214) {
					resultId = 20;
				} else if(condition < 239) {
					resultId = 21;
				} else if(condition < 269) {
					resultId = 23;
				} else if(condition < 279) {
					resultId = 24;
				} else if (condition < 302) {
					resultId = 1;
				} else if (condition < 320) {
					resultId = 2;
				} else if (condition < 338) {
					resultId = 3;
				} else if (condition < 356) {
					resultId = 8;
				} else if (condition < 374) {
					resultId = 9;
				} else if (condition < 392) {
					resultId = 10;
				} else if (condition < 410) {
					resultId = 12;
				} else if (condition < 428) {
					resultId = 14;
				} else if (condition < 446) {
					resultId = 15;
				} else if (condition < 464) {
					resultId = 16;
				} else if (condition < 482) {
					resultId = 19;
				} else if (condition < 500) {
					resultId = 22;
				} else if (condition < 525) {
					resultId = 34;
				} else if (condition < 561) {
					resultId = 37;
				} else if (condition < 571) {
					resultId = 38;
				} else if (condition < 613) {
					resultId = 40;
				} else if (condition < 653) {
					resultId = 41;
				} else if (condition < 689) {
					resultId = 42;
				} else if (condition < 714) {
					resultId = 44;
				} else if (condition < 783) {
					resultId = 46;
				} else if (condition < 820) {
					resultId = 31;
				} else if (condition < 860) {
					resultId = 32;
				} else if (condition < 920) {
					resultId = 33;
				} else if (condition < 960) {
					resultId = 35;
				} else if (condition < 1000) {
					resultId = 36;
				} else if (condition < 1100) {
					resultId = 39;
				} else if (condition < 1300) {
					resultId = 43;
				} else if (condition < 1500) {
					resultId = 45;
				}
			} else if (mainCurrentLevel == 24){		
					// Level 24 adds 48 (783 to 857, 75 rolls) and a 47 bucket at 1300 to 1499. To
					// make room, 31, 32, 33, 35, 36 and 39 drop to 30 or 32 rolls each.
					resultId = 59;
				if (condition < 29) {
					resultId = 4;
				} else if (condition < 54) {
					resultId = 5;
				} else if (condition < 84) {
					resultId = 6;
				} else if (condition < 114) {
					resultId = 7;
				} else if(condition < 139) {
					resultId = 11;
				} else if(condition < 149) {
					resultId = 13;
				} else if(condition < 179) {
					resultId = 17;
				} else if(condition < 204) {
					resultId = 18;
				} else if(condition < 214) {
					resultId = 20;
				} else if(condition < 239) {
					resultId = 21;
				} else if(condition < 269) {
					resultId = 23;
				} else if(condition < 279) {
					resultId = 24;
				} else if (condition < 302) {
					resultId = 1;
				} else if (condition < 320) {
					resultId = 2;
				} else if (condition < 338) {
					resultId = 3;
				} else if (condition < 356) {
					resultId = 8;
				} else if (condition < 374) {
					resultId = 9;
				} else if (condition < 392) {
					resultId = 10;
				} else if (condition < 410) {
					resultId = 12;
				} else if (condition < 428) {
					resultId = 14;
				} else if (condition < 446) {
					resultId = 15;
				} else if (condition < 464) {
					resultId = 16;
				} else if (condition < 482) {
					resultId = 19;
				} else if (condition < 500) {
					resultId = 22;
				} else if (condition < 525) {
					resultId = 34;
				} else if (condition < 561) {
					resultId = 37;
				} else if (condition < 571) {
					resultId = 38;
				} else if (condition < 613) {
					resultId = 40;
				} else if (condition < 653) {
					resultId = 41;
				} else if (condition < 689) {
					resultId = 42;
				} else if (condition < 714) {
					resultId = 44;
				} else if (condition < 783) {
					resultId = 46;
				} else if (condition < 858) {
					resultId = 48;
				} else if (condition < 890) {
					resultId = 31;
				} else if (condition < 920) {
					resultId = 32;
				} else if (condition < 950) {
					resultId = 33;
				} else if (condition < 980) {
					resultId = 35;
				} else if (condition < 1010) {
					resultId = 36;
				} else if (condition < 1040) {
					resultId = 39;
				} else if (condition < 1100) {
					resultId = 43;
				} else if (condition < 1300) {
					resultId = 45;
				} else if (condition < 1500) {
					resultId = 47;
				}
			} else if (mainCurrentLevel >= 25) {		
				// Every level from 25 up reads this one table. 31 is the starting value, and the
				// chain runs to 10000 like the table for levels 14 and 15.
				resultId = 31;
					if (condition < 29) {
					resultId = 4;
				} else if (condition < 54) {
					resultId = 5;
				} else if (condition < 84) {
					resultId = 6;
				} else if (condition < 114) {
					resultId = 7;
				} else if(condition < 139) {
					resultId = 11;
				} else if(condition < 149) {
					resultId = 13;
				} else if(condition < 179) {
					resultId = 17;
				} else if(condition < 204) {
					resultId = 18;
				} else if(condition < 214) {
					resultId = 20;
				} else if(condition < 239) {
					resultId = 21;
				} else if(condition < 269) {
					resultId = 23;
				} else if(condition < 279) {
					resultId = 24;
				} else if (condition < 302) {
					resultId = 1;
				} else if (condition < 320) {
					resultId = 2;
				} else if (condition < 338) {
					resultId = 3;
				} else if (condition < 356) {
					resultId = 8;
				} else if (condition < 374) {
					resultId = 9;
				} else if (condition < 392) {
					resultId = 10;
				} else if (condition < 410) {
					resultId = 12;
				} else if (condition < 428) {
					resultId = 14;
				} else if (condition < 446) {
					resultId = 15;
				} else if (condition < 464) {
					resultId = 16;
				} else if (condition < 482) {
					resultId = 19;
				} else if (condition < 500) {
					resultId = 22;
				} else if (condition < 525) {
					resultId = 34;
				} else if (condition < 561) {
					resultId = 37;
				} else if (condition < 571) {
					resultId = 38;
				} else if (condition < 613) {
					resultId = 40;
				} else if (condition < 653) {
					resultId = 41;
				} else if (condition < 689) {
					resultId = 42;
				} else if (condition < 714) {
					resultId = 44;
				} else if (condition < 783) {
					resultId = 46;
				} else if (condition < 858) {
					resultId = 48;
				} else if (condition < 908) {
					resultId = 49;
				} else if (condition < 1180) {
					resultId = 31;
				} else if (condition < 1450) {
					resultId = 32;
				} else if (condition < 1900) {
					resultId = 33;
				} else if (condition < 2350) {
					resultId = 35;
				} else if (condition < 2800) {
					resultId = 36;
				} else if (condition < 3250) {
					resultId = 39;
				} else if (condition < 3700) {
					resultId = 43;
				} else if (condition < 4150) {
					resultId = 45;
				} else if (condition < 4600) {
					resultId = 47;
				} else if (condition < 5050) {
					resultId = 1;
				} else if (condition < 5500) {
					resultId = 2;
				} else if (condition < 5950) {
					resultId = 3;
				} else if (condition < 6400) {
					resultId = 8;
				} else if (condition < 6850) {
					resultId = 9;
				} else if (condition < 7300) {
					resultId = 10;
				} else if (condition < 7750) {
					resultId = 12;
				} else if (condition < 8200) {
					resultId = 14;
				} else if (condition < 8650) {
					resultId = 15;
				} else if (condition < 9100) {
					resultId = 16;
				} else if (condition < 9550) {
					resultId = 19;
				} else if (condition < 10000) {
					resultId = 22;
				}
			}
			// Runs after the level chain, so it replaces whatever that chain chose. Only levels 16
			// and up take part. For levels 16 to 24 these two rolls would otherwise keep the
			// fallback, and from 25 up they would give 22.
			if (mainCurrentLevel >= 16) {
				// Two of the 10000 rolls, 9998 and 9999, give id 60: a 0.02% chance per call.
				if (condition >= 9998) {
					resultId = 60;
				}
			}
		} else if (ownRarePheromone == true) {
			// Non-rare with only the rare pheromone. The level layout, fallbacks and late id 60
			// check match the super-rare branch. Only the widths differ, mostly narrowing the
			// leading ids and widening the ids after them.
			resultId = 26;
			if (mainCurrentLevel == 1){
				if (condition < 100) {
				}
			} else if (mainCurrentLevel == 2) {		
				if (condition < 500) {
					resultId = 1;
				} else if (condition < 800) {
					resultId = 2;
				} else if (condition < 1000) {
					resultId = 3;
				}
			} else if (mainCurrentLevel == 3){		
				// Level 3: id 4 keeps 600 rolls, 5 drops to 150, and 1, 2 and 3 get 80, 70 and
				// 100.
				if (condition < 600) {
					resultId = 4;
				} else if (condition < 750) {
					resultId = 5;
				} else if (condition < 830) {
					resultId = 1;
				} else if (condition < 900) {
					resultId = 2;
				} else if (condition < 1000) {
					resultId = 3;
				}
			} else if (mainCurrentLevel == 4){		
				// The leading block here is 4 (71), 5 (36), 6 (39) and 7 (66), ending at 211. Id 1
				// then takes 212 to 299 (88 rolls), before 2 and 3 take 300 and 400.
				if (condition < 71) {
					resultId = 4;
				} else if (condition < 107) {
					resultId = 5;
				} else if (condition < 146) {
					resultId = 6;
				} else if (condition < 212) {
					resultId = 7;
				} else if (condition < 300) {
					resultId = 1;
				} else if (condition < 600) {
					resultId = 2;
				} else if (condition < 1000) {
					resultId = 3;
				}
			} else if (mainCurrentLevel == 5){		
				// Level 5: id 1 takes 212 to 249, 2 takes 50 rolls, 3 takes 100, and 8 and 9 take
				// 300 each.
				if (condition < 71) {
					resultId = 4;
				} else if (condition < 107) {
					resultId = 5;
				} else if (condition < 146) {
					resultId = 6;
				} else if (condition < 212) {
					resultId = 7;
				} else if (condition < 250) {
					resultId = 1;
				} else if (condition < 300) {
					resultId = 2;
				} else if (condition < 400) {
					resultId = 3;
				} else if (condition < 700) {
					resultId = 8;
				} else if (condition < 1000) {
					resultId = 9;
				}
			} else if (mainCurrentLevel == 6){		
				// Levels 6 to 9 use fallback 27. Id 11 takes 21 rolls (212 to 232), against 35
				// with the super-rare pheromone. Ids 1, 2 and 3 get 37, 40 and 90, and 8, 9 and 10
				// get 200 each.
				resultId = 27;
				if (condition < 71) {
					resultId = 4;
				} else if (condition < 107) {
					resultId = 5;
				} else if (condition < 146) {
					resultId = 6;
				} else if (condition < 212) {
					resultId = 7;
				} else if(condition < 233) {
					resultId = 11;
				} else if (condition < 270) {
					resultId = 1;
				} else if (condition < 310) {
					resultId = 2;
				} else if (condition < 400) {
					resultId = 3;
				} else if (condition < 600) {
					resultId = 8;
				} else if (condition < 800) {
					resultId = 9;
				} else if (condition < 1000) {
					resultId = 10;
				}
			} else if (mainCurrentLevel == 7){		
				resultId = 27;
				if (condition < 71) {
					resultId = 4;
				} else if (condition < 107) {
					resultId = 5;
				} else if (condition < 146) {
					resultId = 6;
				} else if (condition < 212) {
					resultId = 7;
				} else if(condition < 233) {
					resultId = 11;
				} else if (condition < 270) {
					resultId = 1;
				} else if (condition < 310) {
					resultId = 2;
				} else if (condition < 350) {
					resultId = 3;
				} else if (condition < 500) {
					resultId = 8;
				} else if (condition < 600) {
					resultId = 9;
				} else if (condition < 700) {
					resultId = 10;
				} else if (condition < 1000) {
					resultId = 12;
				}
			} else if (mainCurrentLevel == 8){		
				// Level 8 adds 13 with 18 rolls (233 to 250). Ids 9 and 10 grow to 100 rolls each,
				// and 14 takes 750 to 999.
				resultId = 27;
				if (condition < 71) {
					resultId = 4;
				} else if (condition < 107) {
					resultId = 5;
				} else if (condition < 146) {
					resultId = 6;
				} else if (condition < 212) {
					resultId = 7;
				} else if(condition < 233) {
					resultId = 11;
				} else if(condition < 251) {
					resultId = 13;
				} else if (condition < 280) {
					resultId = 1;
				} else if (condition < 310) {
					resultId = 2;
				} else if (condition < 340) {
					resultId = 3;
				} else if (condition < 380) {
					resultId = 8;
				} else if (condition < 480) {
					resultId = 9;
				} else if (condition < 580) {
					resultId = 10;
				} else if (condition < 750) {
					resultId = 12;
				} else if (condition < 1000) {
					resultId = 14;
				}
			} else if (mainCurrentLevel == 9){		
				resultId = 27;
				if (condition < 71) {
					resultId = 4;
				} else if (condition < 107) {
					resultId = 5;
				} else if (condition < 146) {
					resultId = 6;
				} else if (condition < 212) {
					resultId = 7;
				} else if(condition < 233) {
					resultId = 11;
				} else if(condition < 251) {
					resultId = 13;
				} else if (condition < 280) {
					resultId = 1;
				} else if (condition < 310) {
					resultId = 2;
				} else if (condition < 340) {
					resultId = 3;
				} else if (condition < 380) {
					resultId = 8;
				} else if (condition < 480) {
					resultId = 9;
				} else if (condition < 580) {
					resultId = 10;
				} else if (condition < 750) {
					resultId = 12;
				} else if (condition < 920) {
					resultId = 14;
				} else if (condition < 1000) {
					resultId = 15;
				}
			} else if (mainCurrentLevel == 10){		
				// Levels 10 to 13 use fallback 28. Id 17 takes 251 to 301, 51 rolls, the same
				// width as with the super-rare pheromone. After 1, 2 and 3 (18, 30 and 30 rolls),
				// ids 8, 9 and 10 take 69 each and 12 takes 169.
				resultId = 28;
					if (condition < 71) {
					resultId = 4;
				} else if (condition < 107) {
					resultId = 5;
				} else if (condition < 146) {
					resultId = 6;
				} else if (condition < 212) {
					resultId = 7;
				} else if(condition < 233) {
					resultId = 11;
				} else if(condition < 251) {
					resultId = 13;
				} else if(condition < 302) {
					resultId = 17;
				} else if (condition < 320) {
					resultId = 1;
				} else if (condition < 350) {
					resultId = 2;
				} else if (condition < 380) {
					resultId = 3;
				} else if (condition < 449) {
					resultId = 8;
				} else if (condition < 518) {
					resultId = 9;
				} else if (condition < 587) {
					resultId = 10;
				} else if (condition < 756) {
					resultId = 12;
				} else if (condition < 890) {
					resultId = 14;
				} else if (condition < 940) {
					resultId = 15;
				} else if (condition < 1000) {
					resultId = 16;
				}
			} else if (mainCurrentLevel == 11){		
				// Level 11 adds 18 with 30 rolls (302 to 331) and ends with 19 at 900 to 999.
				resultId = 28;
					if (condition < 71) {
					resultId = 4;
				} else if (condition < 107) {
					resultId = 5;
				} else if (condition < 146) {
					resultId = 6;
				} else if (condition < 212) {
					resultId = 7;
				} else if(condition < 233) {
					resultId = 11;
				} else if(condition < 251) {
					resultId = 13;
				} else if(condition < 302) {
					resultId = 17;
				} else if(condition < 332) {
					resultId = 18;
				} else if (condition < 350) {
					resultId = 1;
				} else if (condition < 370) {
					resultId = 2;
				} else if (condition < 390) {
					resultId = 3;
				} else if (condition < 449) {
					resultId = 8;
				} else if (condition < 518) {
					resultId = 9;
				} else if (condition < 587) {
					resultId = 10;
				} else if (condition < 656) {
					resultId = 12;
				} else if (condition < 740) {
					resultId = 14;
				} else if (condition < 840) {
					resultId = 15;
				} else if (condition < 900) {
					resultId = 16;
				} else if (condition < 1000) {
					resultId = 19;
				}
			} else if (mainCurrentLevel == 12){		
				// Level 12 adds 20 (332 to 349) and 21 (350 to 385), which pushes id 1 back to 386
				// to 405.
				resultId = 28;
					if (condition < 71) {
					resultId = 4;
				} else if (condition < 107) {
					resultId = 5;
				} else if (condition < 146) {
					resultId = 6;
				} else if (condition < 212) {
					resultId = 7;
				} else if(condition < 233) {
					resultId = 11;
				} else if(condition < 251) {
					resultId = 13;
				} else if(condition < 302) {
					resultId = 17;
				} else if(condition < 332) {
					resultId = 18;
				} else if(condition < 350) {
					resultId = 20;
				} else if(condition < 386) {
					resultId = 21;
				} else if (condition < 406) {
					resultId = 1;
				} else if (condition < 426) {
					resultId = 2;
				} else if (condition < 446) {
					resultId = 3;
				} else if (condition < 466) {
					resultId = 8;
				} else if (condition < 518) {
					resultId = 9;
				} else if (condition < 587) {
					resultId = 10;
				} else if (condition < 656) {
					resultId = 12;
				} else if (condition < 740) {
					resultId = 14;
				} else if (condition < 840) {
					resultId = 15;
				} else if (condition < 900) {
					resultId = 16;
				} else if (condition < 1000) {
					resultId = 19;
				}
			} else if (mainCurrentLevel == 13){		
				// Level 13 adds 23 with 99 rolls (386 to 484). Ids 1 through 10 then get 20 each,
				// and 22 takes 932 to 999.
				resultId = 28;
				if (condition < 71) {
					resultId = 4;
				} else if (condition < 107) {
					resultId = 5;
				} else if (condition < 146) {
					resultId = 6;
				} else if (condition < 212) {
					resultId = 7;
				} else if(condition < 233) {
					resultId = 11;
				} else if(condition < 251) {
					resultId = 13;
				} else if(condition < 302) {
					resultId = 17;
				} else if(condition < 332) {
					resultId = 18;
				} else if(condition < 350) {
					resultId = 20;
				} else if(condition < 386) {
					resultId = 21;
				} else if(condition < 485) {
					resultId = 23;
				} else if (condition < 505) {
					resultId = 1;
				} else if (condition < 525) {
					resultId = 2;
				} else if (condition < 545) {
					resultId = 3;
				} else if (condition < 565) {
					resultId = 8;
				} else if (condition < 585) {
					resultId = 9;
				} else if (condition < 605) {
					resultId = 10;
				} else if (condition < 656) {
					resultId = 12;
				} else if (condition < 725) {
					resultId = 14;
				} else if (condition < 794) {
					resultId = 15;
				} else if (condition < 863) {
					resultId = 16;
				} else if (condition < 932) {
					resultId = 19;
				} else if (condition < 1000) {
					resultId = 22;
				} 
				
			} else if (mainCurrentLevel == 14 || mainCurrentLevel == 15){		
					// For levels 14 and 15, the leading block ends with 24 at 485 to 520, and id 1
					// fills 521 to 1399 (879 rolls). From 1400 up, the thresholds match the
					// super-rare table exactly.
					resultId = 1;
				if (condition < 71) {
					resultId = 4;
				} else if (condition < 107) {
					resultId = 5;
				} else if (condition < 146) {
					resultId = 6;
				} else if (condition < 212) {
					resultId = 7;
				} else if(condition < 233) {
					resultId = 11;
				} else if(condition < 251) {
					resultId = 13;
				} else if(condition < 302) {
					resultId = 17;
				} else if(condition < 332) {
					resultId = 18;
				} else if(condition < 350) {
					resultId = 20;
				} else if(condition < 386) {
					resultId = 21;
				} else if(condition < 485) {
					resultId = 23;
				} else if(condition < 521) {
					resultId = 24;
				} else if (condition < 1400) {
					resultId = 1;
				} else if (condition < 2200) {
					resultId = 2;
				} else if (condition < 2900) {
					resultId = 3;
				} else if (condition < 3600) {
					resultId = 8;
				} else if (condition < 4400) {
					resultId = 9;
				} else if (condition < 5200) {
					resultId = 10;
				} else if (condition < 6000) {
					resultId = 12;
				} else if (condition < 6800) {
					resultId = 14;
				} else if (condition < 7600) {
					resultId = 15;
				} else if (condition < 8400) {
					resultId = 16;
				} else if (condition < 9200) {
					resultId = 19;
				} else if (condition < 10000) {
					resultId = 22;
				}
			} else if (mainCurrentLevel == 16){		
				// Levels 16 and 17 use fallback 56. The leading block uses 4 (29), 5 (15), 6 and 7
				// (30 each), 11 (15), 13 (6), 17 (30), 18 (15), 20 (6), 21 (15), 23 (30) and 24
				// (6), ending at 226.
				resultId = 56;
				 if (condition < 29) {
					resultId = 4;
				} else if (condition < 44) {
					resultId = 5;
				} else if (condition < 74) {
					resultId = 6;
				} else if (condition < 104) {
					resultId = 7;
				} else if(condition < 119) {
					resultId = 11;
				} else if(condition < 125) {
					resultId = 13;
				} else if(condition < 155) {
					resultId = 17;
				} else if(condition < 170) {
					resultId = 18;
				} else if(condition < 176) {
					resultId = 20;
				} else if(condition < 191) {
					resultId = 21;
				} else if(condition < 221) {
					resultId = 23;
				} else if(condition < 227) {
					resultId = 24;
				} else if (condition < 258) {
					resultId = 1;
				} else if (condition < 280) {
					resultId = 2;
				} else if (condition < 302) {
					resultId = 3;
				} else if (condition < 324) {
					resultId = 8;
				} else if (condition < 346) {
					resultId = 9;
				} else if (condition < 368) {
					resultId = 10;
				} else if (condition < 390) {
					resultId = 12;
				} else if (condition < 412) {
					resultId = 14;
				} else if (condition < 434) {
					resultId = 15;
				} else if (condition < 456) {
					resultId = 16;
				} else if (condition < 478) {
					resultId = 19;
				} else if (condition < 500) {
					resultId = 22;
				} else if (condition < 1000) {
					resultId = 31;
				} else if (condition < 1500) {
					resultId = 32;
				}
			} else if (mainCurrentLevel == 17){		
				resultId = 56;
				if (condition < 29) {
					resultId = 4;
				} else if (condition < 44) {
					resultId = 5;
				} else if (condition < 74) {
					resultId = 6;
				} else if (condition < 104) {
					resultId = 7;
				} else if(condition < 119) {
					resultId = 11;
				} else if(condition < 125) {
					resultId = 13;
				} else if(condition < 155) {
					resultId = 17;
				} else if(condition < 170) {
					resultId = 18;
				} else if(condition < 176) {
					resultId = 20;
				} else if(condition < 191) {
					resultId = 21;
				} else if(condition < 221) {
					resultId = 23;
				} else if(condition < 227) {
					resultId = 24;
				} else if (condition < 258) {
					resultId = 1;
				} else if (condition < 280) {
					resultId = 2;
				} else if (condition < 302) {
					resultId = 3;
				} else if (condition < 324) {
					resultId = 8;
				} else if (condition < 346) {
					resultId = 9;
				} else if (condition < 368) {
					resultId = 10;
				} else if (condition < 390) {
					resultId = 12;
				} else if (condition < 412) {
					resultId = 14;
				} else if (condition < 434) {
					resultId = 15;
				} else if (condition < 456) {
					resultId = 16;
				} else if (condition < 478) {
					resultId = 19;
				} else if (condition < 500) {
					resultId = 22;
				} else if (condition < 515) {
					resultId = 34;
				} else if (condition < 750) {
					resultId = 31;
				} else if (condition < 1000) {
					resultId = 32;
				} else if (condition < 1250) {
					resultId = 33;
				} else if (condition < 1500) {
					resultId = 35;
				}
			}else if (mainCurrentLevel == 18){		
				// Levels 18 and 19 use fallback 57. Id 31 takes 515 to 699, and 32, 33, 35 and 36
				// take 200 rolls each up to 1499.
				resultId = 57;
				if (condition < 29) {
					resultId = 4;
				} else if (condition < 44) {
					resultId = 5;
				} else if (condition < 74) {
					resultId = 6;
				} else if (condition < 104) {
					resultId = 7;
				} else if(condition < 119) {
					resultId = 11;
				} else if(condition < 125) {
					resultId = 13;
				} else if(condition < 155) {
					resultId = 17;
				} else if(condition < 170) {
					resultId = 18;
				} else if(condition < 176) {
					resultId = 20;
				} else if(condition < 191) {
					resultId = 21;
				} else if(condition < 221) {
					resultId = 23;
				} else if(condition < 227) {
					resultId = 24;
				} else if (condition < 258) {
					resultId = 1;
				} else if (condition < 280) {
					resultId = 2;
				} else if (condition < 302) {
					resultId = 3;
				} else if (condition < 324) {
					resultId = 8;
				} else if (condition < 346) {
					resultId = 9;
				} else if (condition < 368) {
					resultId = 10;
				} else if (condition < 390) {
					resultId = 12;
				} else if (condition < 412) {
					resultId = 14;
				} else if (condition < 434) {
					resultId = 15;
				} else if (condition < 456) {
					resultId = 16;
				} else if (condition < 478) {
					resultId = 19;
				} else if (condition < 500) {
					resultId = 22;
				} else if (condition < 515) {
					resultId = 34;
				} else if (condition < 700) {
					resultId = 31;
				} else if (condition < 900) {
					resultId = 32;
				} else if (condition < 1100) {
					resultId = 33;
				} else if (condition < 1300) {
					resultId = 35;
				} else if (condition < 1500) {
					resultId = 36;
				}
			} else if (mainCurrentLevel == 19){		
					// Level 19: id 37 takes 515 to 550 (36 rolls, as in the super-rare table), and
					// 38 takes only 551 to 556 (6 rolls). Id 31 then starts at 557.
					resultId = 57;
				if (condition < 29) {
					resultId = 4;
				} else if (condition < 44) {
					resultId = 5;
				} else if (condition < 74) {
					resultId = 6;
				} else if (condition < 104) {
					resultId = 7;
				} else if(condition < 119) {
					resultId = 11;
				} else if(condition < 125) {
					resultId = 13;
				} else if(condition < 155) {
					resultId = 17;
				} else if(condition < 170) {
					resultId = 18;
				} else if(condition < 176) {
					resultId = 20;
				} else if(condition < 191) {
					resultId = 21;
				} else if(condition < 221) {
					resultId = 23;
				} else if(condition < 227) {
					resultId = 24;
				} else if (condition < 258) {
					resultId = 1;
				} else if (condition < 280) {
					resultId = 2;
				} else if (condition < 302) {
					resultId = 3;
				} else if (condition < 324) {
					resultId = 8;
				} else if (condition < 346) {
					resultId = 9;
				} else if (condition < 368) {
					resultId = 10;
				} else if (condition < 390) {
					resultId = 12;
				} else if (condition < 412) {
					resultId = 14;
				} else if (condition < 434) {
					resultId = 15;
				} else if (condition < 456) {
					resultId = 16;
				} else if (condition < 478) {
					resultId = 19;
				} else if (condition < 500) {
					resultId = 22;
				} else if (condition < 515) {
					resultId = 34;
				} else if (condition < 551) {
					resultId = 37;
				} else if (condition < 557) {
					resultId = 38;
				} else if (condition < 700) {
					resultId = 31;
				} else if (condition < 900) {
					resultId = 32;
				} else if (condition < 1100) {
					resultId = 33;
				} else if (condition < 1300) {
					resultId = 35;
				} else if (condition < 1500) {
					resultId = 36;
				}
			} else if (mainCurrentLevel == 20){		
					// Levels 20 and 21 use fallback 58. Id 40 takes 557 to 598 (42 rolls, the same
					// width as in the super-rare table), while 31 shrinks to 599 to 699.
					resultId = 58;
					if (condition < 29) {
					resultId = 4;
				} else if (condition < 44) {
					resultId = 5;
				} else if (condition < 74) {
					resultId = 6;
				} else if (condition < 104) {
					resultId = 7;
				} else if(condition < 119) {
					resultId = 11;
				} else if(condition < 125) {
					resultId = 13;
				} else if(condition < 155) {
					resultId = 17;
				} else if(condition < 170) {
					resultId = 18;
				} else if(condition < 176) {
					resultId = 20;
				} else if(condition < 191) {
					resultId = 21;
				} else if(condition < 221) {
					resultId = 23;
				} else if(condition < 227) {
					resultId = 24;
				} else if (condition < 258) {
					resultId = 1;
				} else if (condition < 280) {
					resultId = 2;
				} else if (condition < 302) {
					resultId = 3;
				} else if (condition < 324) {
					resultId = 8;
				} else if (condition < 346) {
					resultId = 9;
				} else if (condition < 368) {
					resultId = 10;
				} else if (condition < 390) {
					resultId = 12;
				} else if (condition < 412) {
					resultId = 14;
				} else if (condition < 434) {
					resultId = 15;
				} else if (condition < 456) {
					resultId = 16;
				} else if (condition < 478) {
					resultId = 19;
				} else if (condition < 500) {
					resultId = 22;
				} else if (condition < 515) {
					resultId = 34;
				} else if (condition < 551) {
					resultId = 37;
				} else if (condition < 557) {
					resultId = 38;
				} else if (condition < 599) {
					resultId = 40;
				} else if (condition < 700) {
					resultId = 31;
				} else if (condition < 800) {
					resultId = 32;
				} else if (condition < 900) {
					resultId = 33;
				} else if (condition < 1100) {
					resultId = 35;
				} else if (condition < 1300) {
					resultId = 36;
				} else if (condition < 1500) {
					resultId = 39;
				}
			} else if (mainCurrentLevel == 21){		
					// Level 21 adds 41 (599 to 622, 24 rolls) and 42 (623 to 658, 36 rolls). Id 31
					// moves to 659 to 749.
					resultId = 58;
					if (condition < 29) {
					resultId = 4;
				} else if (condition < 44) {
					resultId = 5;
				} else if (condition < 74) {
					resultId = 6;
				} else if (condition < 104) {
					resultId = 7;
				} else if(condition < 119) {
					resultId = 11;
				} else if(condition < 125) {
					resultId = 13;
				} else if(condition < 155) {
					resultId = 17;
				} else if(condition < 170) {
					resultId = 18;
				} else if(condition < 176) {
					resultId = 20;
				} else if(condition < 191) {
					resultId = 21;
				} else if(condition < 221) {
					resultId = 23;
				} else if(condition < 227) {
					resultId = 24;
				} else if (condition < 258) {
					resultId = 1;
				} else if (condition < 280) {
					resultId = 2;
				} else if (condition < 302) {
					resultId = 3;
				} else if (condition < 324) {
					resultId = 8;
				} else if (condition < 346) {
					resultId = 9;
				} else if (condition < 368) {
					resultId = 10;
				} else if (condition < 390) {
					resultId = 12;
				} else if (condition < 412) {
					resultId = 14;
				} else if (condition < 434) {
					resultId = 15;
				} else if (condition < 456) {
					resultId = 16;
				} else if (condition < 478) {
					resultId = 19;
				} else if (condition < 500) {
					resultId = 22;
				} else if (condition < 515) {
					resultId = 34;
				} else if (condition < 551) {
					resultId = 37;
				} else if (condition < 557) {
					resultId = 38;
				} else if (condition < 599) {
					resultId = 40;
				} else if (condition < 623) {
					resultId = 41;
				} else if (condition < 659) {
					resultId = 42;
				} else if (condition < 750) {
					resultId = 31;
				} else if (condition < 850) {
					resultId = 32;
				} else if (condition < 950) {
					resultId = 33;
				} else if (condition < 1050) {
					resultId = 35;
				} else if (condition < 1275) {
					resultId = 36;
				} else if (condition < 1500) {
					resultId = 39;
				}
			} else if (mainCurrentLevel == 22){		
					// Levels 22 to 24 use fallback 59. Id 44 takes 659 to 673, 15 rolls against 25
					// with the super-rare pheromone. Ids 43 and 45 fill 1100 to 1499.
					resultId = 59;
					if (condition < 29) {
					resultId = 4;
				} else if (condition < 44) {
					resultId = 5;
				} else if (condition < 74) {
					resultId = 6;
				} else if (condition < 104) {
					resultId = 7;
				} else if(condition < 119) {
					resultId = 11;
				} else if(condition < 125) {
					resultId = 13;
				} else if(condition < 155) {
					resultId = 17;
				} else if(condition < 170) {
					resultId = 18;
				} else if(condition < 176) {
					resultId = 20;
				} else if(condition < 191) {
					resultId = 21;
				} else if(condition < 221) {
					resultId = 23;
				} else if(condition < 227) {
					resultId = 24;
				} else if (condition < 258) {
					resultId = 1;
				} else if (condition < 280) {
					resultId = 2;
				} else if (condition < 302) {
					resultId = 3;
				} else if (condition < 324) {
					resultId = 8;
				} else if (condition < 346) {
					resultId = 9;
				} else if (condition < 368) {
					resultId = 10;
				} else if (condition < 390) {
					resultId = 12;
				} else if (condition < 412) {
					resultId = 14;
				} else if (condition < 434) {
					resultId = 15;
				} else if (condition < 456) {
					resultId = 16;
				} else if (condition < 478) {
					resultId = 19;
				} else if (condition < 500) {
					resultId = 22;
				} else if (condition < 515) {
					resultId = 34;
				} else if (condition < 551) {
					resultId = 37;
				} else if (condition < 557) {
					resultId = 38;
				} else if (condition < 599) {
					resultId = 40;
				} else if (condition < 623) {
					resultId = 41;
				} else if (condition < 659) {
					resultId = 42;
				} else if (condition < 674) {
					resultId = 44;
				} else if (condition < 720) {
					resultId = 31;
				} else if (condition < 760) {
					resultId = 32;
				} else if (condition < 800) {
					resultId = 33;
				} else if (condition < 900) {
					resultId = 35;
				} else if (condition < 1000) {
					resultId = 36;
				} else if (condition < 1100) {
					resultId = 39;
				} else if (condition < 1300) {
					resultId = 43;
				} else if (condition < 1500) {
					resultId = 45;
				}
			} else if (mainCurrentLevel == 23){		
					// Level 23 adds 46 at 674 to 742, the same 69-roll width as in the super-rare
					// table.
					resultId = 59;
				if (condition < 29) {
					resultId = 4;
				} else if (condition < 44) {
					resultId = 5;
				} else if (condition < 74) {
					resultId = 6;
				} else if (condition < 104) {
					resultId = 7;
				} else if(condition < 119) {
					resultId = 11;
				} else if(condition < 125) {
					resultId = 13;
				} else if(condition < 155) {
					resultId = 17;
				} else if(condition < 170) {
					resultId = 18;
				} else if(condition < 176) {
					resultId = 20;
				} else if(condition < 191) {
					resultId = 21;
				} else if(condition < 221) {
					resultId = 23;
				} else if(condition < 227) {
					resultId = 24;
				} else if (condition < 258) {
					resultId = 1;
				} else if (condition < 280) {
					resultId = 2;
				} else if (condition < 302) {
					resultId = 3;
				} else if (condition < 324) {
					resultId = 8;
				} else if (condition < 346) {
					resultId = 9;
				} else if (condition < 368) {
					resultId = 10;
				} else if (condition < 390) {
					resultId = 12;
				} else if (condition < 412) {
					resultId = 14;
				} else if (condition < 434) {
					resultId = 15;
				} else if (condition < 456) {
					resultId = 16;
				} else if (condition < 478) {
					resultId = 19;
				} else if (condition < 500) {
					resultId = 22;
				} else if (condition < 515) {
					resultId = 34;
				} else if (condition < 551) {
					resultId = 37;
				} else if (condition < 557) {
					resultId = 38;
				} else if (condition < 599) {
					resultId = 40;
				} else if (condition < 623) {
					resultId = 41;
				} else if (condition < 659) {
					resultId = 42;
				} else if (condition < 674) {
					resultId = 44;
				} else if (condition < 743) {
					resultId = 46;
				} else if (condition < 780) {
					resultId = 31;
				} else if (condition < 820) {
					resultId = 32;
				} else if (condition < 860) {
					resultId = 33;
				} else if (condition < 920) {
					resultId = 35;
				} else if (condition < 960) {
					resultId = 36;
				} else if (condition < 1100) {
					resultId = 39;
				} else if (condition < 1300) {
					resultId = 43;
				} else if (condition < 1500) {
					resultId = 45;
				}
			} else if (mainCurrentLevel == 24){		
					// Level 24 adds 48 at 743 to 787, 45 rolls against 75 with the super-rare
					// pheromone, and puts 47 at 1300 to 1499.
					resultId = 59;
				if (condition < 29) {
					resultId = 4;
				} else if (condition < 44) {
					resultId = 5;
				} else if (condition < 74) {
					resultId = 6;
				} else if (condition < 104) {
					resultId = 7;
				} else if(condition < 119) {
					resultId = 11;
				} else if(condition < 125) {
					resultId = 13;
				} else if(condition < 155) {
					resultId = 17;
				} else if(condition < 170) {
					resultId = 18;
				} else if(condition < 176) {
					resultId = 20;
				} else if(condition < 191) {
					resultId = 21;
				} else if(condition < 221) {
					resultId = 23;
				} else if(condition < 227) {
					resultId = 24;
				} else if (condition < 258) {
					resultId = 1;
				} else if (condition < 280) {
					resultId = 2;
				} else if (condition < 302) {
					resultId = 3;
				} else if (condition < 324) {
					resultId = 8;
				} else if (condition < 346) {
					resultId = 9;
				} else if (condition < 368) {
					resultId = 10;
				} else if (condition < 390) {
					resultId = 12;
				} else if (condition < 412) {
					resultId = 14;
				} else if (condition < 434) {
					resultId = 15;
				} else if (condition < 456) {
					resultId = 16;
				} else if (condition < 478) {
					resultId = 19;
				} else if (condition < 500) {
					resultId = 22;
				} else if (condition < 515) {
					resultId = 34;
				} else if (condition < 551) {
					resultId = 37;
				} else if (condition < 557) {
					resultId = 38;
				} else if (condition < 599) {
					resultId = 40;
				} else if (condition < 623) {
					resultId = 41;
				} else if (condition < 659) {
					resultId = 42;
				} else if (condition < 674) {
					resultId = 44;
				} else if (condition < 743) {
					resultId = 46;
				} else if (condition < 788) {
					resultId = 48;
				} else if (condition < 820) {
					resultId = 31;
				} else if (condition < 860) {
					resultId = 32;
				} else if (condition < 900) {
					resultId = 33;
				} else if (condition < 940) {
					resultId = 35;
				} else if (condition < 980) {
					resultId = 36;
				} else if (condition < 1040) {
					resultId = 39;
				} else if (condition < 1100) {
					resultId = 43;
				} else if (condition < 1300) {
					resultId = 45;
				} else if (condition < 1500) {
					resultId = 47;
				}
			} else if (mainCurrentLevel >= 25) {		
				// Table for level 25 and up with the rare pheromone. 31 is the starting value, and
				// as in the other branches the chain runs to 10000.
				resultId = 31;
					if (condition < 29) {
					resultId = 4;
				} else if (condition < 44) {
					resultId = 5;
				} else if (condition < 74) {
					resultId = 6;
				} else if (condition < 104) {
					resultId = 7;
				} else if(condition < 119) {
					resultId = 11;
				} else if(condition < 125) {
					resultId = 13;
				} else if(condition < 155) {
					resultId = 17;
				} else if(condition < 170) {
					resultId = 18;
				} else if(condition < 176) {
					resultId = 20;
				} else if(condition < 191) {
					resultId = 21;
				} else if(condition < 221) {
					resultId = 23;
				} else if(condition < 227) {
					resultId = 24;
				} else if (condition < 258) {
					resultId = 1;
				} else if (condition < 280) {
					resultId = 2;
				} else if (condition < 302) {
					resultId = 3;
				} else if (condition < 324) {
					resultId = 8;
				} else if (condition < 346) {
					resultId = 9;
				} else if (condition < 368) {
					resultId = 10;
				} else if (condition < 390) {
					resultId = 12;
				} else if (condition < 412) {
					resultId = 14;
				} else if (condition < 434) {
					resultId = 15;
				} else if (condition < 456) {
					resultId = 16;
				} else if (condition < 478) {
					resultId = 19;
				} else if (condition < 500) {
					resultId = 22;
				} else if (condition < 515) {
					resultId = 34;
				} else if (condition < 551) {
					resultId = 37;
				} else if (condition < 557) {
					resultId = 38;
				} else if (condition < 599) {
					resultId = 40;
				} else if (condition < 623) {
					resultId = 41;
				} else if (condition < 659) {
					resultId = 42;
				} else if (condition < 674) {
					resultId = 44;
				} else if (condition < 743) {
					resultId = 46;
				} else if (condition < 788) {
					resultId = 48;
				} else if (condition < 818) {
					resultId = 49;
				} else if (condition < 1150) {
					resultId = 31;
				} else if (condition < 1450) {
					resultId = 32;
				} else if (condition < 1900) {
					resultId = 33;
				} else if (condition < 2350) {
					resultId = 35;
				} else if (condition < 2800) {
					resultId = 36;
				} else if (condition < 3250) {
					resultId = 39;
				} else if (condition < 3700) {
					resultId = 43;
				} else if (condition < 4150) {
					resultId = 45;
				} else if (condition < 4600) {
					resultId = 47;
				} else if (condition < 5050) {
					resultId = 1;
				} else if (condition < 5500) {
					resultId = 2;
				} else if (condition < 5950) {
					resultId = 3;
				} else if (condition < 6400) {
					resultId = 8;
				} else if (condition < 6850) {
					resultId = 9;
				} else if (condition < 7300) {
					resultId = 10;
				} else if (condition < 7750) {
					resultId = 12;
				} else if (condition < 8200) {
					resultId = 14;
				} else if (condition < 8650) {
					resultId = 15;
				} else if (condition < 9100) {
					resultId = 16;
				} else if (condition < 9550) {
					resultId = 19;
				} else if (condition < 10000) {
					resultId = 22;
				}
			}
			// Same late override as in the super-rare branch: for levels 16 and up, rolls 9998 and
			// 9999 give 60. The rare branch has no such check, so a call with rare set to true
			// cannot return 60.
			if (mainCurrentLevel >= 16) {
				if (condition >= 9998) {
					resultId = 60;
				}
			}
		} else {
			// Non-rare with neither pheromone flag. It uses the same level layout and fallbacks
			// again. Of the three non-rare branches, the leading ids get the narrowest buckets
			// here and id 1 the widest.
			resultId = 26;
			if (mainCurrentLevel == 1){
				if (condition < 100) {
				}
			} else if (mainCurrentLevel == 2) {		
				if (condition < 500) {
					resultId = 1;
				} else if (condition < 800) {
					resultId = 2;
				} else if (condition < 1000) {
					resultId = 3;
				}
			} else if (mainCurrentLevel == 3){		
				// Level 3: ids 4 and 5 take only 200 and 50 rolls, while 1, 2 and 3 take 150, 200
				// and 400. The other 9000 rolls keep 26.
				if (condition < 200) {
					resultId = 4;
				} else if (condition < 250) {
					resultId = 5;
				} else if (condition < 400) {
					resultId = 1;
				} else if (condition < 600) {
					resultId = 2;
				} else if (condition < 1000) {
					resultId = 3;
				}
			} else if (mainCurrentLevel == 4){		
				// The leading block for levels 4 to 15 here is 4 (23), 5 (12), 6 (13) and 7 (22),
				// ending at 69. Id 1 therefore takes 70 to 299, 230 rolls.
				if (condition < 23) {
					resultId = 4;
				} else if (condition < 35) {
					resultId = 5;
				} else if (condition < 48) {
					resultId = 6;
				} else if (condition < 70) {
					resultId = 7;
				} else if (condition < 300) {
					resultId = 1;
				} else if (condition < 600) {
					resultId = 2;
				} else if (condition < 1000) {
					resultId = 3;
				}
			} else if (mainCurrentLevel == 5){		
				// Level 5: id 1 takes 70 to 119 (50 rolls), 2 takes 80, 3 takes 200, and 8 and 9
				// take 300 each.
				if (condition < 23) {
					resultId = 4;
				} else if (condition < 35) {
					resultId = 5;
				} else if (condition < 48) {
					resultId = 6;
				} else if (condition < 70) {
					resultId = 7;
				} else if (condition < 120) {
					resultId = 1;
				} else if (condition < 200) {
					resultId = 2;
				} else if (condition < 400) {
					resultId = 3;
				} else if (condition < 700) {
					resultId = 8;
				} else if (condition < 1000) {
					resultId = 9;
				}
			} else if (mainCurrentLevel == 6){		
				// Levels 6 to 9 use fallback 27. Id 11 takes just 7 rolls (70 to 76), and id 1
				// takes 77 to 149.
				resultId = 27;
				if (condition < 23) {
					resultId = 4;
				} else if (condition < 35) {
					resultId = 5;
				} else if (condition < 48) {
					resultId = 6;
				} else if (condition < 70) {
					resultId = 7;
				} else if(condition < 77) {
					resultId = 11;
				} else if (condition < 150) {
					resultId = 1;
				} else if (condition < 200) {
					resultId = 2;
				} else if (condition < 400) {
					resultId = 3;
				} else if (condition < 600) {
					resultId = 8;
				} else if (condition < 800) {
					resultId = 9;
				} else if (condition < 1000) {
					resultId = 10;
				}
			} else if (mainCurrentLevel == 7){		
				resultId = 27;
				if (condition < 23) {
					resultId = 4;
				} else if (condition < 35) {
					resultId = 5;
				} else if (condition < 48) {
					resultId = 6;
				} else if (condition < 70) {
					resultId = 7;
				} else if(condition < 77) {
					resultId = 11;
				} else if (condition < 150) {
					resultId = 1;
				} else if (condition < 220) {
					resultId = 2;
				} else if (condition < 350) {
					resultId = 3;
				} else if (condition < 500) {
					resultId = 8;
				} else if (condition < 600) {
					resultId = 9;
				} else if (condition < 700) {
					resultId = 10;
				} else if (condition < 1000) {
					resultId = 12;
				}
			} else if (mainCurrentLevel == 8){		
				// Level 8 adds 13 with 6 rolls (77 to 82). Ids 12 and 14 take 580 to 999.
				resultId = 27;
				if (condition < 23) {
					resultId = 4;
				} else if (condition < 35) {
					resultId = 5;
				} else if (condition < 48) {
					resultId = 6;
				} else if (condition < 70) {
					resultId = 7;
				} else if(condition < 77) {
					resultId = 11;
				} else if(condition < 83) {
					resultId = 13;
				} else if (condition < 150) {
					resultId = 1;
				} else if (condition < 220) {
					resultId = 2;
				} else if (condition < 280) {
					resultId = 3;
				} else if (condition < 380) {
					resultId = 8;
				} else if (condition < 480) {
					resultId = 9;
				} else if (condition < 580) {
					resultId = 10;
				} else if (condition < 750) {
					resultId = 12;
				} else if (condition < 1000) {
					resultId = 14;
				}
			} else if (mainCurrentLevel == 9){		
				resultId = 27;
				if (condition < 23) {
					resultId = 4;
				} else if (condition < 35) {
					resultId = 5;
				} else if (condition < 48) {
					resultId = 6;
				} else if (condition < 70) {
					resultId = 7;
				} else if(condition < 77) {
					resultId = 11;
				} else if(condition < 83) {
					resultId = 13;
				} else if (condition < 150) {
					resultId = 1;
				} else if (condition < 220) {
					resultId = 2;
				} else if (condition < 280) {
					resultId = 3;
				} else if (condition < 380) {
					resultId = 8;
				} else if (condition < 480) {
					resultId = 9;
				} else if (condition < 580) {
					resultId = 10;
				} else if (condition < 750) {
					resultId = 12;
				} else if (condition < 920) {
					resultId = 14;
				} else if (condition < 1000) {
					resultId = 15;
				}
			} else if (mainCurrentLevel == 10){		
				// Levels 10 to 13 use fallback 28. Id 17 gets 17 rolls (83 to 99). Id 1 takes 100
				// to 199 and 2 takes 200 to 310 (111 rolls), before the 69-roll buckets for 3, 8,
				// 9 and 10.
				resultId = 28;
				if (condition < 23) {
					resultId = 4;
				} else if (condition < 35) {
					resultId = 5;
				} else if (condition < 48) {
					resultId = 6;
				} else if (condition < 70) {
					resultId = 7;
				} else if(condition < 77) {
					resultId = 11;
				} else if(condition < 83) {
					resultId = 13;
				} else if(condition < 100) {
					resultId = 17;
				} else if (condition < 200) {
					resultId = 1;
				} else if (condition < 311) {
					resultId = 2;
				} else if (condition < 380) {
					resultId = 3;
				} else if (condition < 449) {
					resultId = 8;
				} else if (condition < 518) {
					resultId = 9;
				} else if (condition < 587) {
					resultId = 10;
				} else if (condition < 756) {
					resultId = 12;
				} else if (condition < 890) {
					resultId = 14;
				} else if (condition < 940) {
					resultId = 15;
				} else if (condition < 1000) {
					resultId = 16;
				}
			} else if (mainCurrentLevel == 11){		
				// Level 11 adds 18 with 10 rolls (100 to 109), and id 1 widens to 110 to 241, 132
				// rolls.
				resultId = 28;
				if (condition < 23) {
					resultId = 4;
				} else if (condition < 35) {
					resultId = 5;
				} else if (condition < 48) {
					resultId = 6;
				} else if (condition < 70) {
					resultId = 7;
				} else if(condition < 77) {
					resultId = 11;
				} else if(condition < 83) {
					resultId = 13;
				} else if(condition < 100) {
					resultId = 17;
				} else if(condition < 110) {
					resultId = 18;
				} else if (condition < 242) {
					resultId = 1;
				} else if (condition < 311) {
					resultId = 2;
				} else if (condition < 380) {
					resultId = 3;
				} else if (condition < 449) {
					resultId = 8;
				} else if (condition < 518) {
					resultId = 9;
				} else if (condition < 587) {
					resultId = 10;
				} else if (condition < 656) {
					resultId = 12;
				} else if (condition < 740) {
					resultId = 14;
				} else if (condition < 840) {
					resultId = 15;
				} else if (condition < 900) {
					resultId = 16;
				} else if (condition < 1000) {
					resultId = 19;
				}
			} else if (mainCurrentLevel == 12){		
				// Level 12 adds 20 (110 to 115) and 21 (116 to 127), narrowing id 1 to 128 to 241.
				resultId = 28;
				if (condition < 23) {
					resultId = 4;
				} else if (condition < 35) {
					resultId = 5;
				} else if (condition < 48) {
					resultId = 6;
				} else if (condition < 70) {
					resultId = 7;
				} else if(condition < 77) {
					resultId = 11;
				} else if(condition < 83) {
					resultId = 13;
				} else if(condition < 100) {
					resultId = 17;
				} else if(condition < 110) {
					resultId = 18;
				} else if(condition < 116) {
					resultId = 20;
				} else if(condition < 128) {
					resultId = 21;
				} else if (condition < 242) {
					resultId = 1;
				} else if (condition < 311) {
					resultId = 2;
				} else if (condition < 380) {
					resultId = 3;
				} else if (condition < 449) {
					resultId = 8;
				} else if (condition < 518) {
					resultId = 9;
				} else if (condition < 587) {
					resultId = 10;
				} else if (condition < 656) {
					resultId = 12;
				} else if (condition < 740) {
					resultId = 14;
				} else if (condition < 840) {
					resultId = 15;
				} else if (condition < 900) {
					resultId = 16;
				} else if (condition < 1000) {
					resultId = 19;
				}
			} else if (mainCurrentLevel == 13){		
				// Level 13 adds 23 with 33 rolls (128 to 160), leaving id 1 with 161 to 241.
				resultId = 28;
				if (condition < 23) {
					resultId = 4;
				} else if (condition < 35) {
					resultId = 5;
				} else if (condition < 48) {
					resultId = 6;
				} else if (condition < 70) {
					resultId = 7;
				} else if(condition < 77) {
					resultId = 11;
				} else if(condition < 83) {
					resultId = 13;
				} else if(condition < 100) {
					resultId = 17;
				} else if(condition < 110) {
					resultId = 18;
				} else if(condition < 116) {
					resultId = 20;
				} else if(condition < 128) {
					resultId = 21;
				} else if(condition < 161) {
					resultId = 23;
				} else if (condition < 242) {
					resultId = 1;
				} else if (condition < 311) {
					resultId = 2;
				} else if (condition < 380) {
					resultId = 3;
				} else if (condition < 449) {
					resultId = 8;
				} else if (condition < 518) {
					resultId = 9;
				} else if (condition < 587) {
					resultId = 10;
				} else if (condition < 656) {
					resultId = 12;
				} else if (condition < 725) {
					resultId = 14;
				} else if (condition < 794) {
					resultId = 15;
				} else if (condition < 863) {
					resultId = 16;
				} else if (condition < 932) {
					resultId = 19;
				} else if (condition < 1000) {
					resultId = 22;
				} 
				
			} else if (mainCurrentLevel == 14 || mainCurrentLevel == 15){		
					// Levels 14 and 15: id 24 takes 161 to 172 (12 rolls) and 1 takes 173 to 1199
					// (1027 rolls). From 1200, each of the eleven ids through 22 gets 800 rolls:
					// 1200 + 11 × 800 = 10000.
					resultId = 1;
				if (condition < 23) {
					resultId = 4;
				} else if (condition < 35) {
					resultId = 5;
				} else if (condition < 48) {
					resultId = 6;
				} else if (condition < 70) {
					resultId = 7;
				} else if(condition < 77) {
					resultId = 11;
				} else if(condition < 83) {
					resultId = 13;
				} else if(condition < 100) {
					resultId = 17;
				} else if(condition < 110) {
					resultId = 18;
				} else if(condition < 116) {
					resultId = 20;
				} else if(condition < 128) {
					resultId = 21;
				} else if(condition < 161) {
					resultId = 23;
				} else if(condition < 173) {
					resultId = 24;
				} else if (condition < 1200) {
					resultId = 1;
				} else if (condition < 2000) {
					resultId = 2;
				} else if (condition < 2800) {
					resultId = 3;
				} else if (condition < 3600) {
					resultId = 8;
				} else if (condition < 4400) {
					resultId = 9;
				} else if (condition < 5200) {
					resultId = 10;
				} else if (condition < 6000) {
					resultId = 12;
				} else if (condition < 6800) {
					resultId = 14;
				} else if (condition < 7600) {
					resultId = 15;
				} else if (condition < 8400) {
					resultId = 16;
				} else if (condition < 9200) {
					resultId = 19;
				} else if (condition < 10000) {
					resultId = 22;
				}
			} else if (mainCurrentLevel == 16){		
				// Levels 16 and 17 use fallback 56. The leading block shrinks to 75 rolls: 4 (9),
				// 5 (5), 6 and 7 (10 each), 11 (5), 13 (2), 17 (10), 18 (5), 20 (2), 21 (5), 23
				// (10) and 24 (2).
				resultId = 56;
					if (condition < 9) {
					resultId = 4;
				} else if (condition < 14) {
					resultId = 5;
				} else if (condition < 24) {
					resultId = 6;
				} else if (condition < 34) {
					resultId = 7;
				} else if(condition < 39) {
					resultId = 11;
				} else if(condition < 41) {
					resultId = 13;
				} else if(condition < 51) {
					resultId = 17;
				} else if(condition < 56) {
					resultId = 18;
				} else if(condition < 58) {
					resultId = 20;
				} else if(condition < 63) {
					resultId = 21;
				} else if(condition < 73) {
					resultId = 23;
				} else if(condition < 75) {
					resultId = 24;
				} else if (condition < 115) {
					resultId = 1;
				} else if (condition < 150) {
					resultId = 2;
				} else if (condition < 185) {
					resultId = 3;
				} else if (condition < 220) {
					resultId = 8;
				} else if (condition < 255) {
					resultId = 9;
				} else if (condition < 290) {
					resultId = 10;
				} else if (condition < 325) {
					resultId = 12;
				} else if (condition < 360) {
					resultId = 14;
				} else if (condition < 395) {
					resultId = 15;
				} else if (condition < 430) {
					resultId = 16;
				} else if (condition < 465) {
					resultId = 19;
				} else if (condition < 500) {
					resultId = 22;
				} else if (condition < 1000) {
					resultId = 31;
				} else if (condition < 1500) {
					resultId = 32;
				}
			} else if (mainCurrentLevel == 17){		
				resultId = 56;
					 if (condition < 9) {
					resultId = 4;
				} else if (condition < 14) {
					resultId = 5;
				} else if (condition < 24) {
					resultId = 6;
				} else if (condition < 34) {
					resultId = 7;
				} else if(condition < 39) {
					resultId = 11;
				} else if(condition < 41) {
					resultId = 13;
				} else if(condition < 51) {
					resultId = 17;
				} else if(condition < 56) {
					resultId = 18;
				} else if(condition < 58) {
					resultId = 20;
				} else if(condition < 63) {
					resultId = 21;
				} else if(condition < 73) {
					resultId = 23;
				} else if(condition < 75) {
					resultId = 24;
				} else if (condition < 115) {
					resultId = 1;
				} else if (condition < 150) {
					resultId = 2;
				} else if (condition < 185) {
					resultId = 3;
				} else if (condition < 220) {
					resultId = 8;
				} else if (condition < 255) {
					resultId = 9;
				} else if (condition < 290) {
					resultId = 10;
				} else if (condition < 325) {
					resultId = 12;
				} else if (condition < 360) {
					resultId = 14;
				} else if (condition < 395) {
					resultId = 15;
				} else if (condition < 430) {
					resultId = 16;
				} else if (condition < 465) {
					resultId = 19;
				} else if (condition < 500) {
					resultId = 22;
				} else if (condition < 505) {
					resultId = 34;
				} else if (condition < 750) {
					resultId = 31;
				} else if (condition < 1000) {
					resultId = 32;
				} else if (condition < 1250) {
					resultId = 33;
				} else if (condition < 1500) {
					resultId = 35;
				} 
			
			} else if (mainCurrentLevel == 18){		
				// Levels 18 and 19 use fallback 57. Id 31 takes 505 to 699, and 32, 33, 35 and 36
				// take 200 rolls each.
				resultId = 57;
				 if (condition < 9) {
					resultId = 4;
				} else if (condition < 14) {
					resultId = 5;
				} else if (condition < 24) {
					resultId = 6;
				} else if (condition < 34) {
					resultId = 7;
				} else if(condition < 39) {
					resultId = 11;
				} else if(condition < 41) {
					resultId = 13;
				} else if(condition < 51) {
					resultId = 17;
				} else if(condition < 56) {
					resultId = 18;
				} else if(condition < 58) {
					resultId = 20;
				} else if(condition < 63) {
					resultId = 21;
				} else if(condition < 73) {
					resultId = 23;
				} else if(condition < 75) {
					resultId = 24;
				} else if (condition < 115) {
					resultId = 1;
				} else if (condition < 150) {
					resultId = 2;
				} else if (condition < 185) {
					resultId = 3;
				} else if (condition < 220) {
					resultId = 8;
				} else if (condition < 255) {
					resultId = 9;
				} else if (condition < 290) {
					resultId = 10;
				} else if (condition < 325) {
					resultId = 12;
				} else if (condition < 360) {
					resultId = 14;
				} else if (condition < 395) {
					resultId = 15;
				} else if (condition < 430) {
					resultId = 16;
				} else if (condition < 465) {
					resultId = 19;
				} else if (condition < 500) {
					resultId = 22;
				} else if (condition < 505) {
					resultId = 34;
				} else if (condition < 700) {
					resultId = 31;
				} else if (condition < 900) {
					resultId = 32;
				} else if (condition < 1100) {
					resultId = 33;
				} else if (condition < 1300) {
					resultId = 35;
				} else if (condition < 1500) {
					resultId = 36;
				}
			} else if (mainCurrentLevel == 19){		
					// Level 19: id 37 takes 505 to 516 (12 rolls), and 38 takes only 517 and 518,
					// so at this level 38 comes up 2 times in 10000.
					resultId = 57;
				 if (condition < 9) {
					resultId = 4;
				} else if (condition < 14) {
					resultId = 5;
				} else if (condition < 24) {
					resultId = 6;
				} else if (condition < 34) {
					resultId = 7;
				} else if(condition < 39) {
					resultId = 11;
				} else if(condition < 41) {
					resultId = 13;
				} else if(condition < 51) {
					resultId = 17;
				} else if(condition < 56) {
					resultId = 18;
				} else if(condition < 58) {
					resultId = 20;
				} else if(condition < 63) {
					resultId = 21;
				} else if(condition < 73) {
					resultId = 23;
				} else if(condition < 75) {
					resultId = 24;
				} else if (condition < 115) {
					resultId = 1;
				} else if (condition < 150) {
					resultId = 2;
				} else if (condition < 185) {
					resultId = 3;
				} else if (condition < 220) {
					resultId = 8;
				} else if (condition < 255) {
					resultId = 9;
				} else if (condition < 290) {
					resultId = 10;
				} else if (condition < 325) {
					resultId = 12;
				} else if (condition < 360) {
					resultId = 14;
				} else if (condition < 395) {
					resultId = 15;
				} else if (condition < 430) {
					resultId = 16;
				} else if (condition < 465) {
					resultId = 19;
				} else if (condition < 500) {
					resultId = 22;
				} else if (condition < 505) {
					resultId = 34;
				} else if (condition < 517) {
					resultId = 37;
				} else if (condition < 519) {
					resultId = 38;
				} else if (condition < 700) {
					resultId = 31;
				} else if (condition < 900) {
					resultId = 32;
				} else if (condition < 1100) {
					resultId = 33;
				} else if (condition < 1300) {
					resultId = 35;
				} else if (condition < 1500) {
					resultId = 36;
				}
			} else if (mainCurrentLevel == 20){		
					// Levels 20 and 21 use fallback 58. Id 40 takes 519 to 532 (14 rolls), and 31
					// takes 533 to 599.
					resultId = 58;
					if (condition < 9) {
					resultId = 4;
				} else if (condition < 14) {
					resultId = 5;
				} else if (condition < 24) {
					resultId = 6;
				} else if (condition < 34) {
					resultId = 7;
				} else if(condition < 39) {
					resultId = 11;
				} else if(condition < 41) {
					resultId = 13;
				} else if(condition < 51) {
					resultId = 17;
				} else if(condition < 56) {
					resultId = 18;
				} else if(condition < 58) {
					resultId = 20;
				} else if(condition < 63) {
					resultId = 21;
				} else if(condition < 73) {
					resultId = 23;
				} else if(condition < 75) {
					resultId = 24;
				} else if (condition < 115) {
					resultId = 1;
				} else if (condition < 150) {
					resultId = 2;
				} else if (condition < 185) {
					resultId = 3;
				} else if (condition < 220) {
					resultId = 8;
				} else if (condition < 255) {
					resultId = 9;
				} else if (condition < 290) {
					resultId = 10;
				} else if (condition < 325) {
					resultId = 12;
				} else if (condition < 360) {
					resultId = 14;
				} else if (condition < 395) {
					resultId = 15;
				} else if (condition < 430) {
					resultId = 16;
				} else if (condition < 465) {
					resultId = 19;
				} else if (condition < 500) {
					resultId = 22;
				} else if (condition < 505) {
					resultId = 34;
				} else if (condition < 517) {
					resultId = 37;
				} else if (condition < 519) {
					resultId = 38;
				} else if (condition < 533) {
					resultId = 40;
				} else if (condition < 600) {
					resultId = 31;
				} else if (condition < 700) {
					resultId = 32;
				} else if (condition < 900) {
					resultId = 33;
				} else if (condition < 1100) {
					resultId = 35;
				} else if (condition < 1300) {
					resultId = 36;
				} else if (condition < 1500) {
					resultId = 39;
				}
			} else if (mainCurrentLevel == 21){		
					// Level 21 adds 41 (533 to 540, 8 rolls) and 42 (541 to 552, 12 rolls). Id 31
					// moves to 553 to 649.
					resultId = 58;
					if (condition < 9) {
					resultId = 4;
				} else if (condition < 14) {
					resultId = 5;
				} else if (condition < 24) {
					resultId = 6;
				} else if (condition < 34) {
					resultId = 7;
				} else if(condition < 39) {
					resultId = 11;
				} else if(condition < 41) {
					resultId = 13;
				} else if(condition < 51) {
					resultId = 17;
				} else if(condition < 56) {
					resultId = 18;
				} else if(condition < 58) {
					resultId = 20;
				} else if(condition < 63) {
					resultId = 21;
				} else if(condition < 73) {
					resultId = 23;
				} else if(condition < 75) {
					resultId = 24;
				} else if (condition < 115) {
					resultId = 1;
				} else if (condition < 150) {
					resultId = 2;
				} else if (condition < 185) {
					resultId = 3;
				} else if (condition < 220) {
					resultId = 8;
				} else if (condition < 255) {
					resultId = 9;
				} else if (condition < 290) {
					resultId = 10;
				} else if (condition < 325) {
					resultId = 12;
				} else if (condition < 360) {
					resultId = 14;
				} else if (condition < 395) {
					resultId = 15;
				} else if (condition < 430) {
					resultId = 16;
				} else if (condition < 465) {
					resultId = 19;
				} else if (condition < 500) {
					resultId = 22;
				} else if (condition < 505) {
					resultId = 34;
				} else if (condition < 517) {
					resultId = 37;
				} else if (condition < 519) {
					resultId = 38;
				} else if (condition < 533) {
					resultId = 40;
				} else if (condition < 541) {
					resultId = 41;
				} else if (condition < 553) {
					resultId = 42;
				} else if (condition < 650) {
					resultId = 31;
				} else if (condition < 750) {
					resultId = 32;
				} else if (condition < 850) {
					resultId = 33;
				} else if (condition < 950) {
					resultId = 35;
				} else if (condition < 1200) {
					resultId = 36;
				} else if (condition < 1500) {
					resultId = 39;
				}
			} else if (mainCurrentLevel == 22){		
					// Levels 22 to 24 use fallback 59. Id 44 takes 553 to 557 (5 rolls), and 43
					// and 45 each keep 200 rolls at the top of the window that ends at 1500.
					resultId = 59;
					if (condition < 9) {
					resultId = 4;
				} else if (condition < 14) {
					resultId = 5;
				} else if (condition < 24) {
					resultId = 6;
				} else if (condition < 34) {
					resultId = 7;
				} else if(condition < 39) {
					resultId = 11;
				} else if(condition < 41) {
					resultId = 13;
				} else if(condition < 51) {
					resultId = 17;
				} else if(condition < 56) {
					resultId = 18;
				} else if(condition < 58) {
					resultId = 20;
				} else if(condition < 63) {
					resultId = 21;
				} else if(condition < 73) {
					resultId = 23;
				} else if(condition < 75) {
					resultId = 24;
				} else if (condition < 115) {
					resultId = 1;
				} else if (condition < 150) {
					resultId = 2;
				} else if (condition < 185) {
					resultId = 3;
				} else if (condition < 220) {
					resultId = 8;
				} else if (condition < 255) {
					resultId = 9;
				} else if (condition < 290) {
					resultId = 10;
				} else if (condition < 325) {
					resultId = 12;
				} else if (condition < 360) {
					resultId = 14;
				} else if (condition < 395) {
					resultId = 15;
				} else if (condition < 430) {
					resultId = 16;
				} else if (condition < 465) {
					resultId = 19;
				} else if (condition < 500) {
					resultId = 22;
				} else if (condition < 505) {
					resultId = 34;
				} else if (condition < 517) {
					resultId = 37;
				} else if (condition < 519) {
					resultId = 38;
				} else if (condition < 533) {
					resultId = 40;
				} else if (condition < 541) {
					resultId = 41;
				} else if (condition < 553) {
					resultId = 42;
				} else if (condition < 558) {
					resultId = 44;
				} else if (condition < 600) {
					resultId = 31;
				} else if (condition < 650) {
					resultId = 32;
				} else if (condition < 700) {
					resultId = 33;
				} else if (condition < 800) {
					resultId = 35;
				} else if (condition < 900) {
					resultId = 36;
				} else if (condition < 1100) {
					resultId = 39;
				} else if (condition < 1300) {
					resultId = 43;
				} else if (condition < 1500) {
					resultId = 45;
				}
			} else if (mainCurrentLevel == 23){		
					// Level 23 adds 46 at 558 to 580, 23 rolls.
					resultId = 59;
					if (condition < 9) {
					resultId = 4;
				} else if (condition < 14) {
					resultId = 5;
				} else if (condition < 24) {
					resultId = 6;
				} else if (condition < 34) {
					resultId = 7;
				} else if(condition < 39) {
					resultId = 11;
				} else if(condition < 41) {
					resultId = 13;
				} else if(condition < 51) {
					resultId = 17;
				} else if(condition < 56) {
					resultId = 18;
				} else if(condition < 58) {
					resultId = 20;
				} else if(condition < 63) {
					resultId = 21;
				} else if(condition < 73) {
					resultId = 23;
				} else if(condition < 75) {
					resultId = 24;
				} else if (condition < 115) {
					resultId = 1;
				} else if (condition < 150) {
					resultId = 2;
				} else if (condition < 185) {
					resultId = 3;
				} else if (condition < 220) {
					resultId = 8;
				} else if (condition < 255) {
					resultId = 9;
				} else if (condition < 290) {
					resultId = 10;
				} else if (condition < 325) {
					resultId = 12;
				} else if (condition < 360) {
					resultId = 14;
				} else if (condition < 395) {
					resultId = 15;
				} else if (condition < 430) {
					resultId = 16;
				} else if (condition < 465) {
					resultId = 19;
				} else if (condition < 500) {
					resultId = 22;
				} else if (condition < 505) {
					resultId = 34;
				} else if (condition < 517) {
					resultId = 37;
				} else if (condition < 519) {
					resultId = 38;
				} else if (condition < 533) {
					resultId = 40;
				} else if (condition < 541) {
					resultId = 41;
				} else if (condition < 553) {
					resultId = 42;
				} else if (condition < 558) {
					resultId = 44;
				} else if (condition < 581) {
					resultId = 46;
				} else if (condition < 620) {
					resultId = 31;
				} else if (condition < 660) {
					resultId = 32;
				} else if (condition < 700) {
					resultId = 33;
				} else if (condition < 800) {
					resultId = 35;
				} else if (condition < 900) {
					resultId = 36;
				} else if (condition < 1100) {
					resultId = 39;
				} else if (condition < 1300) {
					resultId = 43;
				} else if (condition < 1500) {
					resultId = 45;
				}
			} else if (mainCurrentLevel == 24){		
					// Level 24 adds 48 at 581 to 595 (15 rolls) and puts 47 at 1300 to 1499, as
					// the other two branches do.
					resultId = 59;
					if (condition < 9) {
					resultId = 4;
				} else if (condition < 14) {
					resultId = 5;
				} else if (condition < 24) {
					resultId = 6;
				} else if (condition < 34) {
					resultId = 7;
				} else if(condition < 39) {
					resultId = 11;
				} else if(condition < 41) {
					resultId = 13;
				} else if(condition < 51) {
					resultId = 17;
				} else if(condition < 56) {
					resultId = 18;
				} else if(condition < 58) {
					resultId = 20;
				} else if(condition < 63) {
					resultId = 21;
				} else if(condition < 73) {
					resultId = 23;
				} else if(condition < 75) {
					resultId = 24;
				} else if (condition < 115) {
					resultId = 1;
				} else if (condition < 150) {
					resultId = 2;
				} else if (condition < 185) {
					resultId = 3;
				} else if (condition < 220) {
					resultId = 8;
				} else if (condition < 255) {
					resultId = 9;
				} else if (condition < 290) {
					resultId = 10;
				} else if (condition < 325) {
					resultId = 12;
				} else if (condition < 360) {
					resultId = 14;
				} else if (condition < 395) {
					resultId = 15;
				} else if (condition < 430) {
					resultId = 16;
				} else if (condition < 465) {
					resultId = 19;
				} else if (condition < 500) {
					resultId = 22;
				} else if (condition < 505) {
					resultId = 34;
				} else if (condition < 517) {
					resultId = 37;
				} else if (condition < 519) {
					resultId = 38;
				} else if (condition < 533) {
					resultId = 40;
				} else if (condition < 541) {
					resultId = 41;
				} else if (condition < 553) {
					resultId = 42;
				} else if (condition < 558) {
					resultId = 44;
				} else if (condition < 581) {
					resultId = 46;
				} else if (condition < 596) {
					resultId = 48;
				} else if (condition < 620) {
					resultId = 31;
				} else if (condition < 660) {
					resultId = 32;
				} else if (condition < 700) {
					resultId = 33;
				} else if (condition < 750) {
					resultId = 35;
				} else if (condition < 800) {
					resultId = 36;
				} else if (condition < 900) {
					resultId = 39;
				} else if (condition < 1100) {
					resultId = 43;
				} else if (condition < 1300) {
					resultId = 45;
				} else if (condition < 1500) {
					resultId = 47;
				}
			} else if (mainCurrentLevel >= 25) {		
				// Table for level 25 and up with no pheromone. It again starts from 31 and runs to
				// 10000.
				resultId = 31;
					if (condition < 9) {
					resultId = 4;
				} else if (condition < 14) {
					resultId = 5;
				} else if (condition < 24) {
					resultId = 6;
				} else if (condition < 34) {
					resultId = 7;
				} else if(condition < 39) {
					resultId = 11;
				} else if(condition < 41) {
					resultId = 13;
				} else if(condition < 51) {
					resultId = 17;
				} else if(condition < 56) {
					resultId = 18;
				} else if(condition < 58) {
					resultId = 20;
				} else if(condition < 63) {
					resultId = 21;
				} else if(condition < 73) {
					resultId = 23;
				} else if(condition < 75) {
					resultId = 24;
				} else if (condition < 115) {
					resultId = 1;
				} else if (condition < 150) {
					resultId = 2;
				} else if (condition < 185) {
					resultId = 3;
				} else if (condition < 220) {
					resultId = 8;
				} else if (condition < 255) {
					resultId = 9;
				} else if (condition < 290) {
					resultId = 10;
				} else if (condition < 325) {
					resultId = 12;
				} else if (condition < 360) {
					resultId = 14;
				} else if (condition < 395) {
					resultId = 15;
				} else if (condition < 430) {
					resultId = 16;
				} else if (condition < 465) {
					resultId = 19;
				} else if (condition < 500) {
					resultId = 22;
				} else if (condition < 505) {
					resultId = 34;
				} else if (condition < 517) {
					resultId = 37;
				} else if (condition < 519) {
					resultId = 38;
				} else if (condition < 533) {
					resultId = 40;
				} else if (condition < 541) {
					resultId = 41;
				} else if (condition < 553) {
					resultId = 42;
				} else if (condition < 558) {
					resultId = 44;
				} else if (condition < 581) {
					resultId = 46;
				} else if (condition < 596) {
					resultId = 48;
				} else if (condition < 606) {
					resultId = 49;
				} else if (condition < 1000) {
					resultId = 31;
				} else if (condition < 1450) {
					resultId = 32;
				} else if (condition < 1900) {
					resultId = 33;
				} else if (condition < 2350) {
					resultId = 35;
				} else if (condition < 2800) {
					resultId = 36;
				} else if (condition < 3250) {
					resultId = 39;
				} else if (condition < 3700) {
					resultId = 43;
				} else if (condition < 4150) {
					resultId = 45;
				} else if (condition < 4600) {
					resultId = 47;
				} else if (condition < 5050) {
					resultId = 1;
				} else if (condition < 5500) {
					resultId = 2;
				} else if (condition < 5950) {
					resultId = 3;
				} else if (condition < 6400) {
					resultId = 8;
				} else if (condition < 6850) {
					resultId = 9;
				} else if (condition < 7300) {
					resultId = 10;
				} else if (condition < 7750) {
					resultId = 12;
				} else if (condition < 8200) {
					resultId = 14;
				} else if (condition < 8650) {
					resultId = 15;
				} else if (condition < 9100) {
					resultId = 16;
				} else if (condition < 9550) {
					resultId = 19;
				} else if (condition < 10000) {
					resultId = 22;
				}
			}
			// Late override shared by all three non-rare branches. At level 25 and up it takes its
			// rolls from the id 22 bucket; at levels 16 to 24 it takes them from the fallback.
			if (mainCurrentLevel >= 16) {
				if (condition >= 9998) {
					resultId = 60;
				}
			}
		}

		// By here every path has assigned resultId. The value is either an id from the chosen
		// table or the level's fallback, or 60 from the late check.
		return resultId;
	}

}
