public partial class GameDB : AbstractSingleton<GameDB>
{
	public partial struct Skills
	{
		/// <summary>
		/// Recomputes the skill's derived combat fields from its base data, its level S_Level and
		/// its EffectArray, and writes every result into this struct. It works in three passes.
		/// First, every derived field is reset to a value read from MagicConstTable. Then each
		/// selected EffectArray entry overrides the fields its Effect code governs. Finally, a few
		/// fields are settled from the loop's outcome. Because Skills is a struct, the changes
		/// persist only when this is called on a stored variable or array element, not on a copy
		/// returned from a property or method.
		/// </summary>
		public void AdjustSkillParam()
		{              
			// The area value grows linearly with level: with Radius 2, Radius_Slv 0.5 and S_Level
			// 4, AR becomes 2 + 0.5 × 4 = 4. Some effect branches below replace AR outright.
			AR = this.Radius + this.Radius_Slv * S_Level;
			// AR2 takes AR's value as it stands now, before the loop. Branches that later rewrite
			// AR leave AR2 untouched, and a few branches set AR2 from their own parameter instead.
			AR2 = AR;
			// From here to the loop, each derived field is reset to a table value so nothing from
			// an earlier call survives. The effect branches override only what they handle, so any
			// field no matching effect touches keeps its reset value.
			this.DamageRatio = MagicConstTable.GetValueData(106363);
			this.SecondDamageRatio = MagicConstTable.GetValueData(106367);
			// Boolean fields come from comparing a table entry with zero, so any non-zero entry
			// yields true.
			this.KnockBack = (MagicConstTable.GetActData(106371) != 0);
			this.KnockDown = (MagicConstTable.GetActData(106375) != 0);
			this.ChangeParameterToMe = (MagicConstTable.GetActData(106379) != 0);
			this.ChangeParameterToOther = (MagicConstTable.GetActData(106383) != 0);
			this.EffectPeriod = MagicConstTable.GetValueData(106387);
			this.RepeatCount = MagicConstTable.GetActData(106391);
			this.HealRatio = MagicConstTable.GetValueData(106395);
			this.ElementDamageRatio = MagicConstTable.GetValueData(106399);
			this.HealValue = MagicConstTable.GetActData(106403);
			// DisplayFlagToMe, DisplayFlagToOther and skillEffectFlags are bit sets. The branches
			// below only add bits to them with |=, so the bits of every matching entry combine on
			// top of these reset values. Plain assignments in the loop, by contrast, keep only the
			// last entry that writes them.
			this.DisplayFlagToMe = MagicConstTable.GetActData(106407);
			this.DisplayFlagToOther = MagicConstTable.GetActData(106411);
			this.doNotAttack = (MagicConstTable.GetActData(106415) != 0);
			this.AttackRepeatCount = MagicConstTable.GetActData(106419);
			this.missileCount = MagicConstTable.GetActData(106423);
			this.barrierHP = MagicConstTable.GetActData(106427);
			this.HealConditionPercentage = MagicConstTable.GetActData(106431);
			this.skillEffectFlags = MagicConstTable.GetActData(106435);
			this.RevivalCount = MagicConstTable.GetActData(106439);
			this.RevivalHPRatio = MagicConstTable.GetValueData(106443);
			this.addedGoldRatio = MagicConstTable.GetValueData(106447);
			this.addedPEBRatio = MagicConstTable.GetValueData(106451);
			this.EXPRatio = MagicConstTable.GetValueData(106455);
			this.keyCount = MagicConstTable.GetActData(106459);
			this.bombCount = MagicConstTable.GetActData(106463);
			this.pushDistance = MagicConstTable.GetValueData(106467);
			this.summonMobID = MagicConstTable.GetActData(106471);
			this.summonMobCount = MagicConstTable.GetActData(106475);
			this.groundTargetDistance = MagicConstTable.GetValueData(106479);
			this.DetectGoodCount = MagicConstTable.GetActData(106483);
			this.attackGroundCount = MagicConstTable.GetActData(106487);
			this.isPhysicalDamage = (MagicConstTable.GetActData(106491) != 0);
			this.AttackProb = MagicConstTable.GetValueData(106495);
			this.attackAngleCosine = MagicConstTable.GetValueData(106499);
			this.SideEffectDuration = MagicConstTable.GetValueData(106503);
			this.ToMeEffectDuration = MagicConstTable.GetValueData(106507);
			this.attackStartAngle = MagicConstTable.GetValueData(106511);
			this.attackEndAngle = MagicConstTable.GetValueData(106515);
			this.illusionCount = MagicConstTable.GetActData(106519);
			this.DefenceHP = MagicConstTable.GetActData(106523);
			this.CleanCount = MagicConstTable.GetActData(106527);
			this.WiperDuration = MagicConstTable.GetValueData(106531);
			this.randomGround = (MagicConstTable.GetActData(106535) != 0);
			this.RectDamageWidth = MagicConstTable.GetValueData(106539);
			this.totalSkillDuration = MagicConstTable.GetValueData(106543);
			// This local starts from a table value, and one effect branch can replace it. The
			// check after the loop reads it to decide whether totalSkillDuration is rebuilt from
			// Duration.
			bool totalSkillDurationSet = (MagicConstTable.GetActData(106547) != 0);
			// With no EffectArray, the effect pass and the flag check after it are skipped and the
			// reset values stay in place. The Ability1 check and the total-duration step further
			// down still run.
			if (this.EffectArray != null)
			{
				// The starting index and the step both come from the table and are re-read on
				// every pass; the step must be positive for the loop to reach the end of the
				// array. Entries are handled in array order, so when two entries assign the same
				// plain field, the later one wins.
				for (int index = MagicConstTable.GetActData(106551); index < this.EffectArray.Length; index += MagicConstTable.GetActData(108211))
				{
					// Each entry's Effect code is matched against an else-if chain of table
					// values. Only the first matching branch runs for that entry, and an entry
					// that matches none changes nothing.
					GameDB.Skills_Ability skillEffect = this.EffectArray[index];
					if (skillEffect.Effect == MagicConstTable.GetActData(106555) || skillEffect.Effect == MagicConstTable.GetActData(106559) || (skillEffect.Effect == MagicConstTable.GetActData(106563)))
					{
						// The per-level increment is optional: when EffectParam is shorter than
						// the table-given length, a table fallback is used instead of reading the
						// array. The base value on the next line is read without a length check,
						// so entries of this kind must carry that element or an
						// IndexOutOfRangeException is thrown.
						float param = (skillEffect.EffectParam.Length >= MagicConstTable.GetActData(106567)) ? skillEffect.EffectParam[MagicConstTable.GetActData(106571)] : MagicConstTable.GetActData(106575);
						// The result is base plus increment times level, then scaled. With base
						// 20, increment 5 and S_Level 3 the sum is 35, and DamageRatio becomes 35
						// times the table scale read next.
						float adjustParam = skillEffect.EffectParam[MagicConstTable.GetActData(106579)] + (param * this.S_Level);
						float value = MagicConstTable.GetValueData(106583);
						this.DamageRatio = adjustParam * value;
						// The bit added here marks the skill as carrying this kind of damage
						// effect; it stays set even if a later entry overwrites DamageRatio.
						this.skillEffectFlags |= MagicConstTable.GetActData(106587);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(106591) || skillEffect.Effect == MagicConstTable.GetActData(106595))
					{
						// The tick element is converted to EffectPeriod by a table scale. The
						// repeat count is then how many periods fit into Duration, rounded to the
						// nearest integer.
						float efTick = skillEffect.EffectParam[MagicConstTable.GetActData(106599)];
						float tickValue = MagicConstTable.GetValueData(106603);
						this.EffectPeriod = efTick * tickValue;
						// Mathf.RoundToInt rounds to the nearest integer, and halves go to the
						// even one. A Duration of 3 over a period of 0.7 gives 4.29 and so 4
						// repeats, while a ratio of exactly 2.5 gives 2.
						int repeatCount = UnityEngine.Mathf.RoundToInt(this.Duration / this.EffectPeriod);
						this.RepeatCount = repeatCount;
						float adjust = skillEffect.EffectParam[MagicConstTable.GetActData(106607)] + skillEffect.EffectParam[MagicConstTable.GetActData(106611)] * this.S_Level;
						float param_adjust = MagicConstTable.GetValueData(106615);
						this.DamageRatio = adjust * param_adjust;
						this.skillEffectFlags |= MagicConstTable.GetActData(106619);
						// For the cast type matched here, the tick count moves into
						// AttackRepeatCount and RepeatCount is replaced by a table value. Every
						// other cast type keeps RepeatCount and instead gains a display bit on the
						// target side.
						if (this.CastType == MagicConstTable.GetActData(106623))
						{
							this.AttackRepeatCount = this.RepeatCount;
							this.RepeatCount = MagicConstTable.GetActData(106627);
						}
						else
						{
							this.DisplayFlagToOther |= MagicConstTable.GetActData(106631);
						}
						// An entry too short for this optional element falls back to a table
						// distance; otherwise the element is scaled by a table factor.
						this.groundTargetDistance = (skillEffect.EffectParam.Length >= MagicConstTable.GetActData(106635)) ? (skillEffect.EffectParam[MagicConstTable.GetActData(106639)] * MagicConstTable.GetValueData(106643)) : MagicConstTable.GetValueData(106647);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(106651) || skillEffect.Effect == MagicConstTable.GetActData(106655))
					{
						// Only the flag is set and no parameter element is read, so these effect
						// codes work with any EffectParam, including a null one.
						this.KnockBack = (MagicConstTable.GetActData(106659) != 0);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(106663))
					{
						this.KnockDown = (MagicConstTable.GetActData(106667) != 0);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(106671) || skillEffect.Effect == MagicConstTable.GetActData(106675) || skillEffect.Effect == MagicConstTable.GetActData(106679) || skillEffect.Effect == MagicConstTable.GetActData(106683) || skillEffect.Effect == MagicConstTable.GetActData(106687) || skillEffect.Effect == MagicConstTable.GetActData(106691) || skillEffect.Effect == MagicConstTable.GetActData(106695) || skillEffect.Effect == MagicConstTable.GetActData(106699) || skillEffect.Effect == MagicConstTable.GetActData(106703) || skillEffect.Effect == MagicConstTable.GetActData(106707) || skillEffect.Effect == MagicConstTable.GetActData(106711) || skillEffect.Effect == MagicConstTable.GetActData(106715))
					{
						// This branch covers a group of effect codes that all set
						// ChangeParameterToMe. The nested chain below then picks which display
						// bit, if any, the specific code adds.
						this.ChangeParameterToMe = (MagicConstTable.GetActData(106719) != 0);
						// Codes in the outer group that match none of these nested tests only set
						// ChangeParameterToMe.
						if (skillEffect.Effect == MagicConstTable.GetActData(106723) || skillEffect.Effect == MagicConstTable.GetActData(106727) || skillEffect.Effect == MagicConstTable.GetActData(106731))
						{
							this.DisplayFlagToMe |= MagicConstTable.GetActData(106735);
						}
						else if (skillEffect.Effect == MagicConstTable.GetActData(106739))
						{
							this.DisplayFlagToMe |= MagicConstTable.GetActData(106743);
						}
						else if (skillEffect.Effect == MagicConstTable.GetActData(106747) || skillEffect.Effect == MagicConstTable.GetActData(106751))
						{
							this.DisplayFlagToMe |= MagicConstTable.GetActData(106755);
						}
						else if (skillEffect.Effect == MagicConstTable.GetActData(106759))
						{
							this.DisplayFlagToMe |= MagicConstTable.GetActData(106763);
						}
						else if (skillEffect.Effect == MagicConstTable.GetActData(106767))
						{
							// Unlike most branches, this one tolerates a null EffectParam: both
							// reads here check for null and length first and fall back to table
							// values.
							float adjust = (skillEffect.EffectParam != null && skillEffect.EffectParam.Length >= MagicConstTable.GetActData(106771)) ? skillEffect.EffectParam[MagicConstTable.GetActData(106775)] : MagicConstTable.GetActData(106779);
							this.ToMeEffectDuration = adjust * MagicConstTable.GetValueData(106783);
							// The display bit below is added only when the rule element, or its
							// fallback, equals the table value compared next.
							int ruleNumber = (skillEffect.EffectParam != null && skillEffect.EffectParam.Length >= MagicConstTable.GetActData(106787)) ? skillEffect.EffectParam[MagicConstTable.GetActData(106791)] : MagicConstTable.GetActData(106795);
							if (ruleNumber == MagicConstTable.GetActData(106799))
							{
								this.DisplayFlagToMe |= MagicConstTable.GetActData(106803);
							}
						}
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(106807))
					{
						// Like the other flag-only branches, this one reads no parameter element.
						this.ChangeParameterToOther = (MagicConstTable.GetActData(106811) != 0);
						this.doNotAttack = (MagicConstTable.GetActData(106815) != 0);
						this.DisplayFlagToOther |= MagicConstTable.GetActData(106819);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(106823))
					{
						// Tick-based effects take the tick in milliseconds from the entry and
						// scale it into EffectPeriod. RepeatCount is DurationInMilisec divided
						// directly by the tick, without the Mathf.RoundToInt rounding used
						// elsewhere; for example, 3000 over a 500 tick gives 6. The tick element
						// must be non-zero.
						int tickMili = skillEffect.EffectParam[MagicConstTable.GetActData(106827)];
						this.EffectPeriod = tickMili * MagicConstTable.GetValueData(106831);
						this.RepeatCount = this.DurationInMilisec / tickMili;
						float plusLevel = (skillEffect.EffectParam.Length >= MagicConstTable.GetActData(106835)) ? skillEffect.EffectParam[MagicConstTable.GetActData(106839)] : MagicConstTable.GetActData(106843);
						float healRatio = skillEffect.EffectParam[MagicConstTable.GetActData(106847)] + (plusLevel * this.S_Level);
						float instantValue = MagicConstTable.GetValueData(106851);
						// Instead of the full ratio, each tick gets the share EffectPeriod /
						// Duration of it. A scaled ratio of 0.3 with a 0.5 period and a Duration
						// of 2.5 gives 0.3 × 0.5 / 2.5 = 0.06.
						this.HealRatio = (healRatio * instantValue) * this.EffectPeriod / this.Duration;
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(106855))
					{
						float plusLevel = (skillEffect.EffectParam.Length >= MagicConstTable.GetActData(106859)) ? skillEffect.EffectParam[MagicConstTable.GetActData(106863)] : MagicConstTable.GetActData(106867);
						float healRatio = skillEffect.EffectParam[MagicConstTable.GetActData(106871)] + (plusLevel * this.S_Level);
						float instantValue = MagicConstTable.GetValueData(106875);
						// Unlike the tick-based heal above, the whole scaled ratio is stored with
						// no division by Duration.
						this.HealRatio = healRatio * instantValue;
						this.DisplayFlagToMe |= MagicConstTable.GetActData(106879);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(106883))
					{
						float plusLevel = (skillEffect.EffectParam.Length >= MagicConstTable.GetActData(106887)) ? skillEffect.EffectParam[MagicConstTable.GetActData(106891)] : MagicConstTable.GetActData(106895);
						// If the entry holds the flag element and it equals the table value
						// compared here, the effect becomes a flat HealValue. Any other value, or
						// an entry too short to hold the flag, stores a ratio in HealRatio
						// instead.
						if (skillEffect.EffectParam.Length >= MagicConstTable.GetActData(106899) && skillEffect.EffectParam[MagicConstTable.GetActData(106903)] == MagicConstTable.GetActData(106907))
						{
							// plusLevel is cast back to int so the flat amount stays integral:
							// base 100, increment 15 and S_Level 2 give 130.
							this.HealValue = skillEffect.EffectParam[MagicConstTable.GetActData(106911)] + ((int)plusLevel * this.S_Level);
						}
						else
						{
							float healRatio = skillEffect.EffectParam[MagicConstTable.GetActData(106915)] + (plusLevel * this.S_Level);
							float instantValue = MagicConstTable.GetValueData(106919);
							this.HealRatio = healRatio * instantValue;
						}
						this.DisplayFlagToOther |= MagicConstTable.GetActData(106923);
						this.skillEffectFlags |= MagicConstTable.GetActData(106927);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(106931))
					{
						int plusLevel = (skillEffect.EffectParam.Length >= MagicConstTable.GetActData(106935)) ? skillEffect.EffectParam[MagicConstTable.GetActData(106939)] : MagicConstTable.GetActData(106943);
						// Here the level term is subtracted, so the threshold falls as level
						// rises: base 50, increment 5 and S_Level 3 give 35.
						this.HealConditionPercentage = skillEffect.EffectParam[MagicConstTable.GetActData(106947)] - (plusLevel * this.S_Level);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(106951))
					{
						this.ChangeParameterToOther = (MagicConstTable.GetActData(106955) != 0);
						this.DisplayFlagToOther |= MagicConstTable.GetActData(106959);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(106963))
					{
						int plusLevel = (skillEffect.EffectParam.Length >= MagicConstTable.GetActData(106967)) ? skillEffect.EffectParam[MagicConstTable.GetActData(106971)] : MagicConstTable.GetActData(106975);
						// This is a flat integer heal with an integer level increment, with no
						// table scale applied.
						this.HealValue = skillEffect.EffectParam[MagicConstTable.GetActData(106979)] + (plusLevel * this.S_Level);
						this.DisplayFlagToMe |= MagicConstTable.GetActData(106983);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(106987))
					{
						this.DisplayFlagToOther |= MagicConstTable.GetActData(106991);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(106995))
					{
						this.DisplayFlagToMe |= MagicConstTable.GetActData(106999);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107003))
					{
						this.DisplayFlagToMe |= MagicConstTable.GetActData(107007);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107011))
					{
						this.DisplayFlagToOther |= MagicConstTable.GetActData(107015);
						this.ChangeParameterToOther = (MagicConstTable.GetActData(107019) != 0);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107023))
					{
						float plusLevel = (skillEffect.EffectParam.Length >= MagicConstTable.GetActData(107027)) ? skillEffect.EffectParam[MagicConstTable.GetActData(107031)] : MagicConstTable.GetActData(107035);
						float fireballDamage = skillEffect.EffectParam[MagicConstTable.GetActData(107039)] + (plusLevel * this.S_Level);
						float instantValue = MagicConstTable.GetValueData(107043);
						// The cast truncates toward zero, so a scaled result of 2.9 yields 2
						// missiles.
						this.missileCount = (int)(fireballDamage * instantValue);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107047))
					{
						int plusLevel = (skillEffect.EffectParam.Length >= MagicConstTable.GetActData(107051)) ? skillEffect.EffectParam[MagicConstTable.GetActData(107055)] : MagicConstTable.GetActData(107059);
						// The barrier amount is integral and unscaled: base plus increment times
						// level.
						this.barrierHP = skillEffect.EffectParam[MagicConstTable.GetActData(107063)] + (plusLevel * this.S_Level);
						this.DisplayFlagToMe |= MagicConstTable.GetActData(107067);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107071))
					{
						float plusLevel = (skillEffect.EffectParam.Length >= MagicConstTable.GetActData(107075)) ? skillEffect.EffectParam[MagicConstTable.GetActData(107079)] : MagicConstTable.GetActData(107083);
						float healRatio = skillEffect.EffectParam[MagicConstTable.GetActData(107087)] + (plusLevel * this.S_Level);
						float instantValue = MagicConstTable.GetValueData(107091);
						// The local named healRatio holds the gold ratio here; it uses the same
						// base-plus-level-then-scale form as the damage branches.
						this.addedGoldRatio = healRatio * instantValue;
						this.skillEffectFlags |= MagicConstTable.GetActData(107095);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107099))
					{
						float plusLevel = (skillEffect.EffectParam.Length >= MagicConstTable.GetActData(107103)) ? skillEffect.EffectParam[MagicConstTable.GetActData(107107)] : MagicConstTable.GetActData(107111);
						float healRatio = skillEffect.EffectParam[MagicConstTable.GetActData(107115)] + (plusLevel * this.S_Level);
						float instantValue = MagicConstTable.GetValueData(107119);
						this.addedPEBRatio = healRatio * instantValue;
						this.skillEffectFlags |= MagicConstTable.GetActData(107123);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107127))
					{
						float plusLevel = (skillEffect.EffectParam.Length >= MagicConstTable.GetActData(107131)) ? skillEffect.EffectParam[MagicConstTable.GetActData(107135)] : MagicConstTable.GetActData(107139);
						float defaultValue = MagicConstTable.GetValueData(107143);
						float adjustedValue = skillEffect.EffectParam[MagicConstTable.GetActData(107147)] + (plusLevel * this.S_Level);
						float instantValue = MagicConstTable.GetValueData(107151);
						// Unlike the other ratio branches, the result is offset by a table
						// default: EXPRatio = default + (base + increment × level) × scale.
						this.EXPRatio = defaultValue + (adjustedValue * instantValue);
						this.skillEffectFlags |= MagicConstTable.GetActData(107155);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107159))
					{
						this.skillEffectFlags |= MagicConstTable.GetActData(107163);
						int plusLevel = (skillEffect.EffectParam.Length >= MagicConstTable.GetActData(107167)) ? skillEffect.EffectParam[MagicConstTable.GetActData(107171)] : MagicConstTable.GetActData(107175);
						// The count is integral and unscaled. The flag bit above is added before
						// the parameters are read, so it is already set if a read throws.
						this.keyCount = skillEffect.EffectParam[MagicConstTable.GetActData(107179)] + (plusLevel * this.S_Level);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107183))
					{
						this.skillEffectFlags |= MagicConstTable.GetActData(107187);
						int plusLevel = (skillEffect.EffectParam.Length >= MagicConstTable.GetActData(107191)) ? skillEffect.EffectParam[MagicConstTable.GetActData(107195)] : MagicConstTable.GetActData(107199);
						this.bombCount = skillEffect.EffectParam[MagicConstTable.GetActData(107203)] + (plusLevel * this.S_Level);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107207))
					{
						// The revival count is taken straight from the entry, with no level term.
						this.RevivalCount = skillEffect.EffectParam[MagicConstTable.GetActData(107211)];
						this.skillEffectFlags |= MagicConstTable.GetActData(107215);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107219))
					{
						int plusLevel = (skillEffect.EffectParam.Length >= MagicConstTable.GetActData(107223)) ? skillEffect.EffectParam[MagicConstTable.GetActData(107227)] : MagicConstTable.GetActData(107231);
						this.DetectGoodCount = skillEffect.EffectParam[MagicConstTable.GetActData(107235)] + (plusLevel * this.S_Level);
						this.skillEffectFlags |= MagicConstTable.GetActData(107239);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107243))
					{
						float plusLevel = (skillEffect.EffectParam.Length >= MagicConstTable.GetActData(107247)) ? skillEffect.EffectParam[MagicConstTable.GetActData(107251)] : MagicConstTable.GetActData(107255);
						float healRatio = skillEffect.EffectParam[MagicConstTable.GetActData(107259)] + (plusLevel * this.S_Level);
						float instantValue = MagicConstTable.GetValueData(107263);
						this.RevivalHPRatio = healRatio * instantValue;
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107267))
					{
						// This branch tolerates a null or short EffectParam. AR is rewritten only
						// when enough elements exist, while the flag, distance and doNotAttack are
						// set in either case.
						if (skillEffect.EffectParam != null && skillEffect.EffectParam.Length >= MagicConstTable.GetActData(107271))
						{
							float plusLevel = (skillEffect.EffectParam.Length >= MagicConstTable.GetActData(107275)) ? skillEffect.EffectParam[MagicConstTable.GetActData(107279)] : MagicConstTable.GetActData(107283);
							float adjust = skillEffect.EffectParam[MagicConstTable.GetActData(107287)] + (plusLevel * this.S_Level);
							float param_adjust = MagicConstTable.GetValueData(107291);
							// This overwrites the level-based AR computed at the start; AR2 keeps
							// the earlier value.
							this.AR = adjust * param_adjust;
						}
						this.skillEffectFlags |= MagicConstTable.GetActData(107295);
						this.groundTargetDistance = (skillEffect.EffectParam != null && skillEffect.EffectParam.Length >= MagicConstTable.GetActData(107299)) ? (skillEffect.EffectParam[MagicConstTable.GetActData(107303)] * MagicConstTable.GetValueData(107307)) : MagicConstTable.GetValueData(107311);
						this.doNotAttack = (MagicConstTable.GetActData(107315) != 0);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107319))
					{
						float plusLevel = (skillEffect.EffectParam.Length >= MagicConstTable.GetActData(107323)) ? skillEffect.EffectParam[MagicConstTable.GetActData(107327)] : MagicConstTable.GetActData(107331);
						float adjust = skillEffect.EffectParam[MagicConstTable.GetActData(107335)] + (plusLevel * this.S_Level);
						float param_adjust = MagicConstTable.GetValueData(107339);
						this.AR = adjust * param_adjust;
						this.skillEffectFlags |= MagicConstTable.GetActData(107343);
						// The push element is scaled with no level term, unlike the area above it.
						float pushRate = skillEffect.EffectParam[MagicConstTable.GetActData(107347)];
						float multiplyValue = MagicConstTable.GetValueData(107351);
						this.pushDistance = pushRate * multiplyValue;
						this.doNotAttack = (MagicConstTable.GetActData(107355) != 0);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107359))
					{
						this.ChangeParameterToOther = (MagicConstTable.GetActData(107363) != 0);
						// This uses the same optional-element-or-table-fallback pattern for
						// distance as the other ground-target branches.
						this.groundTargetDistance = (skillEffect.EffectParam.Length >= MagicConstTable.GetActData(107367)) ? (skillEffect.EffectParam[MagicConstTable.GetActData(107371)] * MagicConstTable.GetValueData(107375)) : MagicConstTable.GetValueData(107379);
						this.doNotAttack = (MagicConstTable.GetActData(107383) != 0);
						this.DisplayFlagToOther |= MagicConstTable.GetActData(107387);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107391))
					{
						this.groundTargetDistance = (skillEffect.EffectParam.Length >= MagicConstTable.GetActData(107395)) ? (skillEffect.EffectParam[MagicConstTable.GetActData(107399)] * MagicConstTable.GetValueData(107403)) : MagicConstTable.GetValueData(107407);
						this.doNotAttack = (MagicConstTable.GetActData(107411) != 0);
						this.DisplayFlagToOther |= MagicConstTable.GetActData(107415);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107419))
					{
						// Both summon values are read without a length check, so the entry must
						// carry both elements.
						this.summonMobID = skillEffect.EffectParam[MagicConstTable.GetActData(107423)];
						this.summonMobCount = skillEffect.EffectParam[MagicConstTable.GetActData(107427)];
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107431))
					{
						this.DisplayFlagToOther |= MagicConstTable.GetActData(107435);
						this.ChangeParameterToOther = (MagicConstTable.GetActData(107439) != 0);
						this.groundTargetDistance = (skillEffect.EffectParam.Length >= MagicConstTable.GetActData(107443)) ? (skillEffect.EffectParam[MagicConstTable.GetActData(107447)] * MagicConstTable.GetValueData(107451)) : MagicConstTable.GetValueData(107455);
						this.doNotAttack = (MagicConstTable.GetActData(107459) != 0);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107463))
					{
						this.skillEffectFlags |= MagicConstTable.GetActData(107467);
						this.doNotAttack = (MagicConstTable.GetActData(107471) != 0);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107475))
					{
						this.DisplayFlagToMe |= MagicConstTable.GetActData(107479);
						this.ChangeParameterToMe = (MagicConstTable.GetActData(107483) != 0);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107487))
					{
						this.DisplayFlagToMe |= MagicConstTable.GetActData(107491);
						this.ChangeParameterToMe = (MagicConstTable.GetActData(107495) != 0);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107499))
					{
						this.DisplayFlagToMe |= MagicConstTable.GetActData(107503);
						this.ChangeParameterToMe = (MagicConstTable.GetActData(107507) != 0);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107511))
					{
						int tickMili = skillEffect.EffectParam[MagicConstTable.GetActData(107515)];
						this.EffectPeriod = tickMili * MagicConstTable.GetValueData(107519);
						this.RepeatCount = this.DurationInMilisec / tickMili;
						float plusLevel = (skillEffect.EffectParam.Length >= MagicConstTable.GetActData(107523)) ? skillEffect.EffectParam[MagicConstTable.GetActData(107527)] : MagicConstTable.GetActData(107531);
						// The sum is negated, so positive parameters yield a negative HealRatio.
						// Unlike the earlier tick-based heal, no division by Duration is applied.
						float adjustHeal = -(skillEffect.EffectParam[MagicConstTable.GetActData(107535)] + (plusLevel * this.S_Level));
						float timeValue = MagicConstTable.GetValueData(107539);
						this.HealRatio = adjustHeal * timeValue;
						this.DisplayFlagToOther |= MagicConstTable.GetActData(107543);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107547))
					{
						int tickMili = skillEffect.EffectParam[MagicConstTable.GetActData(107551)];
						this.EffectPeriod = tickMili * MagicConstTable.GetValueData(107555);
						this.RepeatCount = this.DurationInMilisec / tickMili;
						// In the element-damage branches, this element is the per-level increment,
						// and it is read without a length check.
						float tickDamage = skillEffect.EffectParam[MagicConstTable.GetActData(107559)];
						float adjustDamage = skillEffect.EffectParam[MagicConstTable.GetActData(107563)] + (tickDamage * this.S_Level);
						float timeValue = MagicConstTable.GetValueData(107567);
						this.ElementDamageRatio = adjustDamage * timeValue;
						// This guard uses a strict greater-than against the table length, unlike
						// the >= guards elsewhere, and falls back to a table distance when it
						// fails.
						this.groundTargetDistance = (skillEffect.EffectParam.Length > MagicConstTable.GetActData(107571)) ? (skillEffect.EffectParam[MagicConstTable.GetActData(107575)] * MagicConstTable.GetValueData(107579)) : MagicConstTable.GetValueData(107583);
						this.attackGroundCount = skillEffect.EffectParam[MagicConstTable.GetActData(107587)];
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107591))
					{
						int tickMili = skillEffect.EffectParam[MagicConstTable.GetActData(107595)];
						this.EffectPeriod = tickMili * MagicConstTable.GetValueData(107599);
						this.RepeatCount = this.DurationInMilisec / tickMili;
						float tickDamage = skillEffect.EffectParam[MagicConstTable.GetActData(107603)];
						float adjustDamage = skillEffect.EffectParam[MagicConstTable.GetActData(107607)] + (tickDamage * this.S_Level);
						float timeValue = MagicConstTable.GetValueData(107611);
						this.ElementDamageRatio = adjustDamage * timeValue;
						this.DisplayFlagToOther |= MagicConstTable.GetActData(107615);
						// AttackProb is taken unscaled from the entry.
						this.AttackProb = skillEffect.EffectParam[MagicConstTable.GetActData(107619)];
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107623))
					{
						int tickMili = skillEffect.EffectParam[MagicConstTable.GetActData(107627)];
						this.EffectPeriod = tickMili * MagicConstTable.GetValueData(107631);
						this.RepeatCount = this.DurationInMilisec / tickMili;
						float tickDamage = skillEffect.EffectParam[MagicConstTable.GetActData(107635)];
						float adjustDamage = skillEffect.EffectParam[MagicConstTable.GetActData(107639)] + (tickDamage * this.S_Level);
						float timeValue = MagicConstTable.GetValueData(107643);
						this.ElementDamageRatio = adjustDamage * timeValue;
						this.groundTargetDistance = (skillEffect.EffectParam.Length > MagicConstTable.GetActData(107647)) ? (skillEffect.EffectParam[MagicConstTable.GetActData(107651)] * MagicConstTable.GetValueData(107655)) : MagicConstTable.GetValueData(107659);
						this.AttackRepeatCount = skillEffect.EffectParam[MagicConstTable.GetActData(107663)];
						// This is the only branch that replaces totalSkillDurationSet. It also
						// sets totalSkillDuration to Duration, and the post-loop rebuild is
						// skipped only if the table value read here is non-zero.
						totalSkillDurationSet = (MagicConstTable.GetActData(107667) != 0);
						this.totalSkillDuration = this.Duration;
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107671))
					{
						int tickMili = skillEffect.EffectParam[MagicConstTable.GetActData(107675)];
						this.EffectPeriod = tickMili * MagicConstTable.GetValueData(107679);
						this.RepeatCount = this.DurationInMilisec / tickMili;
						float tickDamage = skillEffect.EffectParam[MagicConstTable.GetActData(107683)];
						float adjustDamage = skillEffect.EffectParam[MagicConstTable.GetActData(107687)] + (tickDamage * this.S_Level);
						float timeValue = MagicConstTable.GetValueData(107691);
						this.ElementDamageRatio = adjustDamage * timeValue;
						this.groundTargetDistance = (skillEffect.EffectParam.Length > MagicConstTable.GetActData(107695)) ? (skillEffect.EffectParam[MagicConstTable.GetActData(107699)] * MagicConstTable.GetValueData(107703)) : MagicConstTable.GetValueData(107707);
						this.randomGround = (MagicConstTable.GetActData(107711) != 0);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107715))
					{
						// The level increment here is read without a length check. The sum is
						// negated, so this effect also stores a negative HealRatio.
						float plusLevel = skillEffect.EffectParam[MagicConstTable.GetActData(107719)];
						float adjustHeal = -(skillEffect.EffectParam[MagicConstTable.GetActData(107723)] + (plusLevel * this.S_Level));
						float timeValue = MagicConstTable.GetValueData(107727);
						this.HealRatio = adjustHeal * timeValue;
						this.isPhysicalDamage = (MagicConstTable.GetActData(107731) != 0);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107735))
					{
						float plusLevel = (skillEffect.EffectParam.Length >= MagicConstTable.GetActData(107739)) ? skillEffect.EffectParam[MagicConstTable.GetActData(107743)] : MagicConstTable.GetActData(107747);
						float adjustDamage = skillEffect.EffectParam[MagicConstTable.GetActData(107751)] + (plusLevel * this.S_Level);
						float timeValue = MagicConstTable.GetValueData(107755);
						this.DamageRatio = adjustDamage * timeValue;
						this.skillEffectFlags |= MagicConstTable.GetActData(107759);
						// Mathf.Cos takes radians, so the element times both table factors is
						// treated as an angle in radians, and the cosine is stored rather than the
						// angle.
						this.attackAngleCosine = UnityEngine.Mathf.Cos(skillEffect.EffectParam[MagicConstTable.GetActData(107763)] * MagicConstTable.GetValueData(107767) * MagicConstTable.GetValueData(107771));
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107775))
					{
						float plusLevel = (skillEffect.EffectParam.Length >= MagicConstTable.GetActData(107779)) ? skillEffect.EffectParam[MagicConstTable.GetActData(107783)] : MagicConstTable.GetActData(107787);
						float adjustDamage = skillEffect.EffectParam[MagicConstTable.GetActData(107791)] + (plusLevel * this.S_Level);
						float timeValue = MagicConstTable.GetValueData(107795);
						this.DamageRatio = adjustDamage * timeValue;
						this.groundTargetDistance = (skillEffect.EffectParam.Length > MagicConstTable.GetActData(107799)) ? (skillEffect.EffectParam[MagicConstTable.GetActData(107803)] * MagicConstTable.GetValueData(107807)) : MagicConstTable.GetValueData(107811);
						this.AttackRepeatCount = skillEffect.EffectParam[MagicConstTable.GetActData(107815)];
						// The Duration is split evenly over the attack count read just above: a
						// Duration of 3 with 6 attacks gives 0.5. The count element must be
						// non-zero.
						this.EffectPeriod = this.Duration / this.AttackRepeatCount;
						this.skillEffectFlags |= MagicConstTable.GetActData(107819);
						// The side-effect time is the element scaled by a table factor, with no
						// level term.
						this.SideEffectDuration = skillEffect.EffectParam[MagicConstTable.GetActData(107823)] * MagicConstTable.GetValueData(107827);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107831))
					{
						float plusLevel = (skillEffect.EffectParam.Length >= MagicConstTable.GetActData(107835)) ? skillEffect.EffectParam[MagicConstTable.GetActData(107839)] : MagicConstTable.GetActData(107843);
						float adjustDamage = skillEffect.EffectParam[MagicConstTable.GetActData(107847)] + (plusLevel * this.S_Level);
						float timeValue = MagicConstTable.GetValueData(107851);
						this.DamageRatio = adjustDamage * timeValue;
						this.skillEffectFlags |= MagicConstTable.GetActData(107855);
						float startAngle = skillEffect.EffectParam[MagicConstTable.GetActData(107859)];
						float startValue = MagicConstTable.GetValueData(107863);
						this.attackStartAngle = startAngle * startValue;
						// The end element is negated before scaling, so equal start and end
						// elements give a sweep symmetric around zero.
						float endAngle = -skillEffect.EffectParam[MagicConstTable.GetActData(107867)];
						float endValue = MagicConstTable.GetValueData(107871);
						this.attackEndAngle = endAngle * endValue;
						// WiperDuration spans the whole Duration here, whereas the later wiper
						// branch derives it from its own element.
						this.WiperDuration = this.Duration;
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107875))
					{
						this.illusionCount = skillEffect.EffectParam[MagicConstTable.GetActData(107879)];
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107883))
					{
						int plusLevel = (skillEffect.EffectParam.Length >= MagicConstTable.GetActData(107887)) ? skillEffect.EffectParam[MagicConstTable.GetActData(107891)] : MagicConstTable.GetActData(107895);
						this.DefenceHP = skillEffect.EffectParam[MagicConstTable.GetActData(107899)] + (plusLevel * this.S_Level);
						this.skillEffectFlags |= MagicConstTable.GetActData(107903);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107907))
					{
						this.skillEffectFlags |= MagicConstTable.GetActData(107911);
						this.DisplayFlagToOther |= MagicConstTable.GetActData(107915);
						this.ChangeParameterToOther = (MagicConstTable.GetActData(107919) != 0);
						this.doNotAttack = (MagicConstTable.GetActData(107923) != 0);
						// AR2 is replaced only when the entry holds the optional element.
						// Otherwise it keeps the value copied from AR before the loop, or one set
						// by an earlier entry.
						if (skillEffect.EffectParam.Length >= MagicConstTable.GetActData(107927))
						{
							this.AR2 = skillEffect.EffectParam[MagicConstTable.GetActData(107931)] * MagicConstTable.GetValueData(107935);
						}
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107939))
					{
						this.skillEffectFlags |= MagicConstTable.GetActData(107943);
						this.doNotAttack = (MagicConstTable.GetActData(107947) != 0);
						// Both elements are read without a length check: base 1, increment 1 and
						// S_Level 2 give a CleanCount of 3.
						this.CleanCount = skillEffect.EffectParam[MagicConstTable.GetActData(107951)] + (skillEffect.EffectParam[MagicConstTable.GetActData(107955)] * this.S_Level);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107959))
					{
						this.skillEffectFlags |= MagicConstTable.GetActData(107963);
						this.DisplayFlagToOther |= MagicConstTable.GetActData(107967);
						this.doNotAttack = (MagicConstTable.GetActData(107971) != 0);
						// The missile count comes from TargetEffectMax, not from the entry; only
						// the radius element is read from EffectParam.
						this.missileCount = this.TargetEffectMax;
						this.AR2 = skillEffect.EffectParam[MagicConstTable.GetActData(107975)] * MagicConstTable.GetValueData(107979);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(107983))
					{
						this.skillEffectFlags |= MagicConstTable.GetActData(107987);
						this.DisplayFlagToOther |= MagicConstTable.GetActData(107991);
						this.doNotAttack = (MagicConstTable.GetActData(107995) != 0);
						this.missileCount = this.TargetEffectMax;
						this.AR2 = skillEffect.EffectParam[MagicConstTable.GetActData(107999)] * MagicConstTable.GetValueData(108003);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(108007))
					{
						this.skillEffectFlags |= MagicConstTable.GetActData(108011);
						this.DisplayFlagToOther |= MagicConstTable.GetActData(108015);
						this.doNotAttack = (MagicConstTable.GetActData(108019) != 0);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(108023))
					{
						this.ChangeParameterToMe = (MagicConstTable.GetActData(108027) != 0);
						this.doNotAttack = (MagicConstTable.GetActData(108031) != 0);
						this.DisplayFlagToMe |= MagicConstTable.GetActData(108035);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(108039))
					{
						this.skillEffectFlags |= MagicConstTable.GetActData(108043);
						this.DisplayFlagToOther |= MagicConstTable.GetActData(108047);
						float plusLevel = (skillEffect.EffectParam.Length >= MagicConstTable.GetActData(108051)) ? skillEffect.EffectParam[MagicConstTable.GetActData(108055)] : MagicConstTable.GetActData(108059);
						float adjustDamage = skillEffect.EffectParam[MagicConstTable.GetActData(108063)] + (plusLevel * this.S_Level);
						float timeValue = MagicConstTable.GetValueData(108067);
						// This uses the same base-plus-level-then-scale damage form; its bits are
						// set before the elements are read.
						this.DamageRatio = adjustDamage * timeValue;
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(108071))
					{
						this.skillEffectFlags |= MagicConstTable.GetActData(108075);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(108079))
					{
						this.skillEffectFlags |= MagicConstTable.GetActData(108083);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(108087))
					{
						// This effect has no level term. The damage, wiper time, tick width and
						// side damage all come from fixed elements scaled by table factors, and
						// both sweep angles are table constants.
						float adjustDamage = skillEffect.EffectParam[MagicConstTable.GetActData(108091)];
						float timeValue = MagicConstTable.GetValueData(108095);
						this.DamageRatio = adjustDamage * timeValue;
						this.skillEffectFlags |= MagicConstTable.GetActData(108099);
						float paramValue = MagicConstTable.GetValueData(108103);
						this.attackStartAngle = paramValue;
						float paramValue2 = MagicConstTable.GetValueData(108107);
						this.attackEndAngle = paramValue2;
						float wiperParam = skillEffect.EffectParam[MagicConstTable.GetActData(108111)];
						float wiperValue = MagicConstTable.GetValueData(108115);
						this.WiperDuration = wiperParam * wiperValue;
						float rectDamageWidth = skillEffect.EffectParam[MagicConstTable.GetActData(108119)];
						float tickMili = MagicConstTable.GetValueData(108123);
						this.EffectPeriod = rectDamageWidth * tickMili;
						// The count is rounded as in the first tick branch: a Duration of 4 over a
						// period of 0.5 gives 8.
						int multipler = UnityEngine.Mathf.RoundToInt(this.Duration / this.EffectPeriod);
						this.RepeatCount = multipler;
						float sideDamage = skillEffect.EffectParam[MagicConstTable.GetActData(108127)];
						float tickSecond = MagicConstTable.GetValueData(108131);
						this.SecondDamageRatio = sideDamage * tickSecond;
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(108135) || skillEffect.Effect == MagicConstTable.GetActData(108139) || skillEffect.Effect == MagicConstTable.GetActData(108143))
					{
						this.DisplayFlagToMe |= MagicConstTable.GetActData(108147);
						this.ChangeParameterToMe = (MagicConstTable.GetActData(108151) != 0);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(108155))
					{
						// Base and per-level increment are both read without a length check: base
						// 10, increment 2 and S_Level 5 give 20 before the table scale.
						float plusLevel = skillEffect.EffectParam[MagicConstTable.GetActData(108159)] + (skillEffect.EffectParam[MagicConstTable.GetActData(108163)] * this.S_Level);
						float timeValue = MagicConstTable.GetValueData(108167);
						this.DamageRatio = plusLevel * timeValue;
						this.skillEffectFlags |= MagicConstTable.GetActData(108171);
						float widthParam = skillEffect.EffectParam[MagicConstTable.GetActData(108175)];
						float paramValue = MagicConstTable.GetValueData(108179);
						// The rectangle width element is scaled with no level term.
						this.RectDamageWidth = widthParam * paramValue;
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(108183))
					{
						this.DisplayFlagToOther |= MagicConstTable.GetActData(108187);
					}
					else if (skillEffect.Effect == MagicConstTable.GetActData(108191) || skillEffect.Effect == MagicConstTable.GetActData(108195))
					{
						float plusLevel = skillEffect.EffectParam[MagicConstTable.GetActData(108199)] + (skillEffect.EffectParam[MagicConstTable.GetActData(108203)] * this.S_Level);
						float timeValue = MagicConstTable.GetValueData(108207);
						this.DamageRatio = plusLevel * timeValue;
					}
				}
				// After all entries are processed, a table-given bit in the combined
				// skillEffectFlags forces doNotAttack to a table value, overriding whatever the
				// branches left.
				if ((this.skillEffectFlags & MagicConstTable.GetActData(108215)) != 0)
				{
					this.doNotAttack = (MagicConstTable.GetActData(108219) != 0);
				}
			}
			// This check sits outside the EffectArray test, so it runs even when the skill has no
			// effect entries.
			if (this.Ability1 == MagicConstTable.GetActData(108223))
			{
				this.DisplayFlagToMe |= MagicConstTable.GetActData(108227);
			}
			// Unless the flag ended up true, totalSkillDuration is rebuilt here, overwriting both
			// its reset value and any value written in the loop.
			if (!totalSkillDurationSet)
			{
				// By default the total is Duration plus CastTime; for example, 2 + 0.5 = 2.5.
				this.totalSkillDuration = this.Duration + this.CastTime;
				// Above the table threshold of attack repeats, CastTime is dropped and a fixed
				// per-attack time is added instead. With a Duration of 2, a per-attack table value
				// of 0.25 and 4 attacks, the total is 2 + 0.25 × 4 = 3.
				if (this.AttackRepeatCount > MagicConstTable.GetActData(108231))
				{
					this.totalSkillDuration = this.Duration + (MagicConstTable.GetValueData(108235) * this.AttackRepeatCount);
				}
			}
		}
	}
}
