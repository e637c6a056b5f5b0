using System;

public partial class matchControlScript : UnityEngine.MonoBehaviour
{
	internal sealed partial class jf : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		/// <summary>
		/// Coroutine body: puts the AI in casual idle, waits one second, then disables casual idle.
		/// Each GetEnumerator call starts a fresh run.
		/// </summary>
		public jf(matchControlScript self_)
		{
			this.asc = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new jf.Enumerator(this.asc);
		}
		[Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal matchControlScript owner;
			
			public Enumerator(matchControlScript self_) : base()
			{
				this.owner = self_;
			}
			
			/// <summary>
			/// State 0 is the first call, 2 is after the one-second wait and 1 is finished. Each
			/// MoveNext runs one step.
			/// </summary>
			public override bool MoveNext()
			{
				switch (this._state)
				{
				case 1:
					return false;
				case 2:
					this.owner.aiStrokeScript.disableCasualIdle();
					this.YieldDefault(1);
					return false;
				default:
					this.owner.aiStrokeScript.forceCasualIdle();
					return this.Yield(2, new UnityEngine.WaitForSeconds(1));
				}
			}
		}
	}
	/// <summary>
	/// Coroutine for match index 1016 only. It idles and renders the player, waits two seconds,
	/// then fires one ball machine shot. Any other index finishes on the first call without
	/// touching match state.
	/// </summary>
	[Serializable]
	internal sealed class jj : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal matchControlScript owner;
		
		public jj(matchControlScript self_)
		{
			this.owner = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new jj.Enumerator(this.owner);
		}
		[Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal matchControlScript owner;
			
			public Enumerator(matchControlScript self_) : base()
			{
				this.owner = self_;
			}
			
			public override bool MoveNext()
			{
				switch (this._state)
				{
				case 1:
					return false;
				case 2:
					// The shot fires only after the wait, so the player is already idle and drawn.
					// The rally state is reset with it: player's turn, no bounces, zero hits and
					// all serve containers hidden.
					this.owner.ballMachineFSM.Fsm.Event("singleShot");
					this.owner.isPlayerTurn = true;
					this.owner.aiStrokeScript.isAIturn = false;
					this.owner.bounceCount = 0;
					this.owner.pointOn = false;
					this.owner.trainingOn = true;
					this.owner.playerLocomotionScript.pointOn = false;
					this.owner.playerStrokeScript.pointOn = true;
					this.owner.playerStrokeScript.needPassingShot = true;
					this.owner.serveContainerDeuce0.SetActive(false);
					this.owner.serveContainerAd0.SetActive(false);
					this.owner.serveContainerDeuce1.SetActive(false);
					this.owner.serveContainerAd1.SetActive(false);
					this.owner.numHits = 0;
					break;
				default:
					if (this.owner.matchIndex == 1016)
					{
						this.owner.playerStrokeScript.allowLocomotionControl();
						this.owner.StartCoroutine_Auto(this.owner.playerStrokeScript.forceNormalIdle());
						this.owner.playerStrokeScript.idlePlayer();
						this.owner.playerLocomotionScript.returningIdle = true;
						this.owner.playerStrokeScript.renderPlayer();
						return this.Yield(2, new UnityEngine.WaitForSeconds(2));
					}
					break;
				}
				this.YieldDefault(1);
				return false;
			}
		}
	}
	/// <summary>
	/// Same sequence as jj, but for match indexes 1017 and 1020. Keep the two bodies in step.
	/// </summary>
	[Serializable]
	internal sealed class jl : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
	{
		internal matchControlScript owner;
		
		public jl(matchControlScript self_)
		{
			this.owner = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator()
		{
			return new jl.Enumerator(this.owner);
		}
		[Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
		{
			internal matchControlScript owner;
			
			public Enumerator(matchControlScript self_) : base()
			{
				this.owner = self_;
			}
			
			public override bool MoveNext()
			{
				switch (this._state)
				{
				case 1:
					return false;
				case 2:
					this.owner.ballMachineFSM.Fsm.Event("singleShot");
					this.owner.isPlayerTurn = true;
					this.owner.aiStrokeScript.isAIturn = false;
					this.owner.bounceCount = 0;
					this.owner.pointOn = false;
					this.owner.trainingOn = true;
					this.owner.playerLocomotionScript.pointOn = false;
					this.owner.playerStrokeScript.pointOn = true;
					this.owner.playerStrokeScript.needPassingShot = true;
					this.owner.serveContainerDeuce0.SetActive(false);
					this.owner.serveContainerAd0.SetActive(false);
					this.owner.serveContainerDeuce1.SetActive(false);
					this.owner.serveContainerAd1.SetActive(false);
					this.owner.numHits = 0;
					break;
				default:
					if ((this.owner.matchIndex == 1017) || (this.owner.matchIndex == 1020))
					{
						this.owner.playerStrokeScript.allowLocomotionControl();
						this.owner.StartCoroutine_Auto(this.owner.playerStrokeScript.forceNormalIdle());
						this.owner.playerStrokeScript.idlePlayer();
						this.owner.playerLocomotionScript.returningIdle = true;
						this.owner.playerStrokeScript.renderPlayer();
						return this.Yield(2, new UnityEngine.WaitForSeconds(2));
					}
					break;
				}
				this.YieldDefault(1);
				return false;
			}
		}
	}
	/// <summary>
	/// End-of-match progression coroutine. Unlocks are checked for every match, career state is
	/// written only for career matches, and prefs are saved in both cases.
	/// </summary>
	[Serializable]
	internal sealed class jp : Boo.Lang.GenericGenerator<object>
	{
		internal matchControlScript owner;
		
		public jp(matchControlScript self_)
		{
			this.owner = self_;
		}
		
		public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
		{
			return new jp.Enumerator(this.owner);
		}
		[Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			internal int currentRound;
			
			internal int gameLevel;
			
			internal bool startNewTournament;
			
			internal int highestGameLevel;
			
			internal int round1AI1;
			
			internal int round1AI2;
			
			internal bool advanceAI1;
			
			internal int round1AI3;
			
			internal int round1AI4;
			
			internal bool advanceAI3;
			
			internal int round1AI7;
			
			internal int round1AI8;
			
			internal bool advanceAI7;
			
			internal int round2AI1;
			
			internal int round2AI2;
			
			internal bool advanceRound2AI1;
			
			internal int newCredits;
			
			internal int trainingCredits;
			
			internal int creditsEarned;
			
			internal int ranking;
			
			internal int rankingSpreadMin;
			
			internal int rankingSpreadMax;
			
			internal int lastGameLevel;
			
			internal float aiIndexStep;
			
			internal float aiIndexTarget;
			
			internal int aiIndexCenter;
			
			internal int lowestAIindex;
			
			internal int highestAIindex;
			
			internal UnityScript.Lang.Array aiPool;
			
			internal int poolIndex;
			
			internal int poolStart;
			
			internal matchControlScript owner;
			
			public Enumerator(matchControlScript self_) : base()
			{
				this.owner = self_;
			}
			
			public override bool MoveNext()
			{
				switch (this._state)
				{
				case 1:
					return false;
				case 2:
					break;
				default:
					// The first call yields null, so everything below runs one frame later.
					return this.YieldDefault(2);
				}
				// Quick match unlocks only ever rise. A win in match 1 to 4 raises
				// quickMatchUnlocked to that index if it is lower, and flags newQuickMatchUnlocked
				// only in that case.
				if (this.owner.matchIndex == 1)
				{
					if (this.owner.playerWins && (UnityEngine.PlayerPrefs.GetInt("quickMatchUnlocked") < 1))
					{
						UnityEngine.PlayerPrefs.SetInt("quickMatchUnlocked", 1);
						this.owner.newQuickMatchUnlocked = true;
					}
				}
				else
				{
					if (this.owner.matchIndex == 2)
					{
						if (this.owner.playerWins && (UnityEngine.PlayerPrefs.GetInt("quickMatchUnlocked") < 2))
						{
							UnityEngine.PlayerPrefs.SetInt("quickMatchUnlocked", 2);
							this.owner.newQuickMatchUnlocked = true;
						}
					}
					else
					{
						if (this.owner.matchIndex == 3)
						{
							if (this.owner.playerWins && (UnityEngine.PlayerPrefs.GetInt("quickMatchUnlocked") < 3))
							{
								UnityEngine.PlayerPrefs.SetInt("quickMatchUnlocked", 3);
								this.owner.newQuickMatchUnlocked = true;
							}
						}
						else
						{
							if (this.owner.matchIndex == 4)
							{
								if (this.owner.playerWins && (UnityEngine.PlayerPrefs.GetInt("quickMatchUnlocked") < 4))
								{
									UnityEngine.PlayerPrefs.SetInt("quickMatchUnlocked", 4);
									this.owner.newQuickMatchUnlocked = true;
								}
							}
							else
							{
								if (this.owner.matchIndex == 5)
								{
									if (this.owner.playerWins)
									{
										this.owner.needTrophyEvent = true;
									}
								}
							}
						}
					}
				}
				if (this.owner.isCareerMatch)
				{
					this.currentRound = UnityEngine.PlayerPrefs.GetInt("player1currentRound");
					this.gameLevel = UnityEngine.PlayerPrefs.GetInt("player1gameLevel");
					this.startNewTournament = false;
					this.highestGameLevel = UnityEngine.PlayerPrefs.GetInt("player1highestGameLevel");
					if (this.owner.playerWins)
					{
						// A win raises the level by one, capped at 36.
						this.gameLevel++;
						this.gameLevel = UnityEngine.Mathf.Clamp(this.gameLevel, 0, 36);
						if (this.currentRound == 1)
						{
							this.round1AI1 = UnityEngine.PlayerPrefs.GetInt("player1tournament_AI1");
							this.round1AI2 = UnityEngine.PlayerPrefs.GetInt("player1tournament_AI2");
							this.advanceAI1 = false;
							// The lower index advances and a tie goes to the first of the pair.
							// The same rule applies to AI3/AI4, AI7/AI8 and round 2.
							if (this.round1AI1 <= this.round1AI2)
							{
								this.advanceAI1 = true;
							}
							else
							{
								this.advanceAI1 = false;
							}
							// From level 30 on, the first round-2 slot is always index 1, whatever
							// the pairing gives.
							if (this.gameLevel >= 30)
							{
								UnityEngine.PlayerPrefs.SetInt("player1_Round2_AI1", 1);
							}
							else
							{
								if (this.advanceAI1)
								{
									UnityEngine.PlayerPrefs.SetInt("player1_Round2_AI1", this.round1AI1);
								}
								else
								{
									UnityEngine.PlayerPrefs.SetInt("player1_Round2_AI1", this.round1AI2);
								}
							}
							this.round1AI3 = UnityEngine.PlayerPrefs.GetInt("player1tournament_AI3");
							this.round1AI4 = UnityEngine.PlayerPrefs.GetInt("player1tournament_AI4");
							this.advanceAI3 = false;
							if (this.round1AI3 <= this.round1AI4)
							{
								this.advanceAI3 = true;
							}
							else
							{
								this.advanceAI3 = false;
							}
							if (this.advanceAI3)
							{
								UnityEngine.PlayerPrefs.SetInt("player1_Round2_AI2", this.round1AI3);
							}
							else
							{
								UnityEngine.PlayerPrefs.SetInt("player1_Round2_AI2", this.round1AI4);
							}
							this.round1AI7 = UnityEngine.PlayerPrefs.GetInt("player1tournament_AI7");
							this.round1AI8 = UnityEngine.PlayerPrefs.GetInt("player1tournament_AI8");
							this.advanceAI7 = false;
							if (this.round1AI7 <= this.round1AI8)
							{
								this.advanceAI7 = true;
							}
							else
							{
								this.advanceAI7 = false;
							}
							if (this.advanceAI7)
							{
								UnityEngine.PlayerPrefs.SetInt("player1_Round2_AI4", this.round1AI7);
							}
							else
							{
								UnityEngine.PlayerPrefs.SetInt("player1_Round2_AI4", this.round1AI8);
							}
						}
						else
						{
							if (this.currentRound == 2)
							{
								this.round2AI1 = UnityEngine.PlayerPrefs.GetInt("player1_Round2_AI1");
								this.round2AI2 = UnityEngine.PlayerPrefs.GetInt("player1_Round2_AI2");
								this.advanceRound2AI1 = false;
								if (this.round2AI1 <= this.round2AI2)
								{
									this.advanceRound2AI1 = true;
								}
								else
								{
									this.advanceRound2AI1 = false;
								}
								// From level 30 on, the round-3 slot is always index 1.
								if (this.gameLevel >= 30)
								{
									UnityEngine.PlayerPrefs.SetInt("player1_Round3_AI1", 1);
								}
								else
								{
									if (this.advanceRound2AI1)
									{
										UnityEngine.PlayerPrefs.SetInt("player1_Round3_AI1", this.round2AI1);
									}
									else
									{
										UnityEngine.PlayerPrefs.SetInt("player1_Round3_AI1", this.round2AI2);
									}
								}
							}
							else
							{
								if (this.currentRound == 3)
								{
									// Winning round 3 ends the tournament, so a new draw is built
									// below.
									this.startNewTournament = true;
									this.owner.needTrophyEvent = true;
									UnityEngine.PlayerPrefs.SetInt("player1showTrophy", 22222);
								}
							}
						}
						// Rounds cycle 1, 2, 3, 1.
						this.currentRound++;
						if (this.currentRound > 3)
						{
							this.currentRound = 1;
						}
						// Credits are awarded only when the level passes the stored highest. For
						// example, level 21 gives 1 (multiple of 3) + 2 = 3, level 3 gives 2,
						// level 6 gives 1 and level 7 gives 0.
						if (this.gameLevel > this.highestGameLevel)
						{
							this.newCredits = 0;
							this.trainingCredits = UnityEngine.PlayerPrefs.GetInt("player1trainingCredits");
							if (this.gameLevel % 3 == 0)
							{
								this.newCredits++;
							}
							if (this.gameLevel == 3)
							{
								this.newCredits++;
							}
							else
							{
								if (this.gameLevel == 9)
								{
									this.newCredits++;
								}
								else
								{
									if (this.gameLevel == 21)
									{
										this.newCredits += 2;
									}
									else
									{
										if (this.gameLevel == 30)
										{
											this.newCredits++;
										}
									}
								}
							}
							this.creditsEarned = UnityEngine.PlayerPrefs.GetInt("player1creditsEarned");
							// The cap is checked before adding, so the earned total can end above
							// 20, for example 20 + 3 = 23.
							if (this.creditsEarned <= 20)
							{
								this.creditsEarned += this.newCredits;
								UnityEngine.PlayerPrefs.SetInt("player1creditsEarned", this.creditsEarned);
								this.trainingCredits += this.newCredits;
								UnityEngine.PlayerPrefs.SetInt("player1trainingCredits", this.trainingCredits);
							}
						}
					}
					else
					{
						// A loss drops the level to the lower edge of its band. For example,
						// Challengers at 5 goes to 3, Pros at 17 to 15 and Slams at 29 to 27.
						// Every loss then starts a new tournament at round 1.
						if (this.owner.isFutures)
						{
							this.gameLevel = 0;
						}
						else
						{
							if (this.owner.isChallengers)
							{
								if (this.gameLevel >= 7)
								{
									this.gameLevel = 6;
								}
								else
								{
									this.gameLevel = 3;
								}
							}
							else
							{
								if (this.owner.isPros)
								{
									if (this.gameLevel >= 19)
									{
										this.gameLevel = 18;
									}
									else
									{
										if (this.gameLevel >= 16)
										{
											this.gameLevel = 15;
										}
										else
										{
											if (this.gameLevel >= 13)
											{
												this.gameLevel = 12;
											}
											else
											{
												this.gameLevel = 9;
											}
										}
									}
								}
								else
								{
									if (this.owner.isSlamsMatch)
									{
										if (this.gameLevel >= 37)
										{
											this.gameLevel = 36;
										}
										else
										{
											if (this.gameLevel >= 34)
											{
												this.gameLevel = 33;
											}
											else
											{
												if (this.gameLevel >= 31)
												{
													this.gameLevel = 30;
												}
												else
												{
													if (this.gameLevel >= 28)
													{
														this.gameLevel = 27;
													}
													else
													{
														if (this.gameLevel >= 25)
														{
															this.gameLevel = 24;
														}
														else
														{
															this.gameLevel = 21;
														}
													}
												}
											}
										}
									}
								}
							}
						}
						this.startNewTournament = true;
						this.currentRound = 1;
					}
					this.gameLevel = UnityEngine.Mathf.Clamp(this.gameLevel, 0, 1000);
					this.ranking = 0;
					this.rankingSpreadMin = -4;
					this.rankingSpreadMax = 4;
					// Level 0 always ranks 1000. Below level 25, int Random.Range excludes its
					// max, so the spread is -4..+3 around the table value. From 25 on the value is
					// exact. playerLevelArray must hold at least gameLevel + 1 entries.
					if (this.gameLevel == 0)
					{
						this.ranking = 1000;
					}
					else
					{
						if (this.gameLevel < 25)
						{
							this.ranking = this.owner.playerLevelArray[this.gameLevel] + UnityEngine.Random.Range(this.rankingSpreadMin, this.rankingSpreadMax);
						}
						else
						{
							this.ranking = this.owner.playerLevelArray[this.gameLevel];
						}
					}
					UnityEngine.PlayerPrefs.SetInt("player1ranking", this.ranking);
					// Lob unlocks only when going from highest 0 to level 1, and dropshot only
					// from highest 2 to level 3. Neither flag is cleared here.
					if (this.highestGameLevel == 0)
					{
						if (this.gameLevel == 1)
						{
							this.owner.lobUnlocked = true;
						}
					}
					else
					{
						if (this.highestGameLevel == 2)
						{
							if (this.gameLevel == 3)
							{
								this.owner.dropshotUnlocked = true;
							}
						}
					}
					// Entering a band from its lower edge (last level 2, 8 or 20) jumps straight
					// to that band's first tournament.
					this.lastGameLevel = UnityEngine.PlayerPrefs.GetInt("player1lastGameLevel");
					if (this.startNewTournament)
					{
						// The tournament index steps by one and wraps within the level band: below
						// 3 it runs 1..2, 3 to 8 runs 3..6, 9 to 20 wraps to 7 after 11, and 21
						// and up runs 12..15.
						this.owner.tournamentIndex = this.owner.tournamentIndex + 1;
						if (this.gameLevel < 3)
						{
							if (this.owner.tournamentIndex > 2)
							{
								this.owner.tournamentIndex = 1;
							}
						}
						else
						{
							if (this.gameLevel < 9)
							{
								if (this.lastGameLevel == 2)
								{
									this.owner.tournamentIndex = 3;
								}
								if (this.owner.tournamentIndex > 6)
								{
									this.owner.tournamentIndex = 3;
								}
							}
							else
							{
								if (this.gameLevel < 21)
								{
									if (this.lastGameLevel == 8)
									{
										this.owner.tournamentIndex = 9;
									}
									if (this.owner.tournamentIndex > 11)
									{
										this.owner.tournamentIndex = 7;
									}
								}
								else
								{
									if (this.lastGameLevel == 20)
									{
										this.owner.tournamentIndex = 12;
									}
									if (this.owner.tournamentIndex > 15)
									{
										this.owner.tournamentIndex = 12;
									}
								}
							}
						}
						UnityEngine.PlayerPrefs.SetInt("player1currentTournament", this.owner.tournamentIndex);
						// Higher levels pull opponents toward lower indexes. At level 13, 13 *
						// 1.3846154 ≈ 18, so the center is maxAIindex - 18.
						this.aiIndexStep = 1.3846154f;
						this.aiIndexTarget = this.owner.maxAIindex - (this.gameLevel * this.aiIndexStep);
						this.aiIndexCenter = (int) UnityEngine.Mathf.Round(this.aiIndexTarget);
						this.lowestAIindex = 0;
						this.highestAIindex = 0;
						// The pool spans center-10..center below level 3, center-12..center for
						// levels 3 to 8, and center-16..center from level 9, where the top is at
						// least 10. The lower floor is 2, except 1 for levels 9 to 29.
						if (this.gameLevel < 3)
						{
							this.lowestAIindex = UnityEngine.Mathf.Clamp(this.aiIndexCenter - 10, 2, this.owner.maxAIindex);
							this.highestAIindex = UnityEngine.Mathf.Clamp(this.aiIndexCenter, 2, this.owner.maxAIindex);
						}
						else
						{
							if (this.gameLevel < 9)
							{
								this.lowestAIindex = UnityEngine.Mathf.Clamp(this.aiIndexCenter - 12, 2, this.owner.maxAIindex);
								this.highestAIindex = UnityEngine.Mathf.Clamp(this.aiIndexCenter, 2, this.owner.maxAIindex);
							}
							else
							{
								this.highestAIindex = UnityEngine.Mathf.Clamp(UnityEngine.Mathf.Clamp(this.aiIndexCenter, 10, this.owner.maxAIindex), 1, this.owner.maxAIindex);
								if (this.gameLevel < 30)
								{
									this.lowestAIindex = UnityEngine.Mathf.Clamp(this.aiIndexCenter - 16, 1, this.owner.maxAIindex);
								}
								else
								{
									if (this.gameLevel >= 30)
									{
										this.lowestAIindex = UnityEngine.Mathf.Clamp(this.aiIndexCenter - 16, 2, this.owner.maxAIindex);
									}
								}
							}
						}
						// The pool holds every index from lowest to highest inclusive and is then
						// shuffled. Seven entries are read, so the range must cover at least seven
						// indexes.
						this.aiPool = new UnityScript.Lang.Array();
						this.poolIndex = 0;
						this.poolStart = this.lowestAIindex;
						this.poolIndex = 0;
						for (; this.poolIndex <= this.highestAIindex - this.lowestAIindex; this.poolIndex++)
						{
							this.aiPool[this.poolIndex] = this.poolStart + this.poolIndex;
						}
						this.owner.RandomizeArray(this.aiPool);
						// From level 30 on, the first draw slot is always index 1.
						if (this.gameLevel >= 30)
						{
							UnityEngine.PlayerPrefs.SetInt("player1tournament_AI1", 1);
						}
						else
						{
							UnityEngine.PlayerPrefs.SetInt("player1tournament_AI1", Boo.Lang.Runtime.RuntimeServices.UnboxInt32(this.aiPool[0]));
						}
						UnityEngine.PlayerPrefs.SetInt("player1tournament_AI2", Boo.Lang.Runtime.RuntimeServices.UnboxInt32(this.aiPool[1]));
						UnityEngine.PlayerPrefs.SetInt("player1tournament_AI3", Boo.Lang.Runtime.RuntimeServices.UnboxInt32(this.aiPool[2]));
						UnityEngine.PlayerPrefs.SetInt("player1tournament_AI4", Boo.Lang.Runtime.RuntimeServices.UnboxInt32(this.aiPool[3]));
						UnityEngine.PlayerPrefs.SetInt("player1tournament_AI6", Boo.Lang.Runtime.RuntimeServices.UnboxInt32(this.aiPool[4]));
						UnityEngine.PlayerPrefs.SetInt("player1tournament_AI7", Boo.Lang.Runtime.RuntimeServices.UnboxInt32(this.aiPool[5]));
						UnityEngine.PlayerPrefs.SetInt("player1tournament_AI8", Boo.Lang.Runtime.RuntimeServices.UnboxInt32(this.aiPool[6]));
					}
					// These writes run after wins and losses alike, after any new draw is stored.
					UnityEngine.PlayerPrefs.SetInt("player1gameLevel", this.gameLevel);
					this.owner.gameLevelIndex = this.gameLevel;
					UnityEngine.PlayerPrefs.SetInt("matchInProgress", 11111);
					UnityEngine.PlayerPrefs.SetInt("player1currentRound", this.currentRound);
				}
				// Save runs for every match, career or not, so the quick match unlock is written
				// too.
				UnityEngine.PlayerPrefs.Save();
				this.YieldDefault(1);
				return false;
			}
		}
	}
}
