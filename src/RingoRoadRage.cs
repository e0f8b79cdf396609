/*
 * Runs a three-stage boss fight one tick at a time through FrameEvent. FrameEvent sets up the
 * engine and weapon audio on its first call, then calls DoPlay each tick until the status becomes
 * dying. DoPlay advances a shared time counter that each stage wraps at its own length, and that
 * counter schedules voice lines, honks, bouncing cars and wheels, and missile barrages. Stage 0
 * drives a charged cannon and laser through UpdateAnim, stage 1 fires a two-barrel revolver and
 * leaves bullet-hole decals from ReactToShot, and stage 2 plays a scripted intro followed by an
 * on-foot chainsaw state machine. Stage 0 ends inside DoPlay once health drops under 60 percent,
 * and stage 1 ends in DoGetHurt once the health bar's armour is off, which pauses play for the
 * intro. The boss also drives the camera through DoMoveCam and GetCamPos, and Kill releases the
 * audio sources, missiles and sprite parts.
 */
using System;
using UnityEngine;

public class RingoRoadRage : Enemy2
{
	/// <summary>
	/// Builds every part of the boss up front at fixed offsets from the spawn x and y. Parts
	/// created under the container, cannon or enemy transforms move with their parent, so offsets
	/// given to them later are relative to that parent. The array sizes set here are the sizes the
	/// rest of the class indexes against: six car slots, three car audio sources, eight missiles
	/// and 39 laser segments.
	/// </summary>
	public RingoRoadRage(Main inMain, RingoSystem inRingoSystem)
	{
		base.SetHurtControl(180f);
		base.SetEnemyVars(inMain, 3563, 234, "EnemyRingo", "ringo road rage", true, 3, 60, 0.8f);
		this.ringoSystem = inRingoSystem;
		this.cannonFrames = this.gfx.GetLevelGfx("Enemies/EnemyRingoCannon");
		// The keys registered here are the strings that DoPlay and DoGetHurt pass to SetAnim and
		// that DoPlay compares with animVer, so renaming one needs the same change at each use.
		this.anims.Add("idle", new int[]
		{
			18,
			8,
			19,
			8,
			20,
			8,
			19,
			8
		});
		this.anims.Add("turning", new int[]
		{
			21,
			8,
			22,
			8,
			23,
			1000
		});
		this.anims.Add("turningBack", new int[]
		{
			22,
			8,
			21,
			8,
			900,
			1000
		});
		this.anims.Add("honk", new int[]
		{
			17,
			60,
			900,
			1000
		});
		this.anims.Add("callAirStrike", new int[]
		{
			24,
			180,
			900,
			1000
		});
		this.anims.Add("turningFire", new int[]
		{
			25,
			8,
			26,
			8,
			27,
			8,
			28,
			8,
			29,
			8,
			30,
			1000
		});
		// The second numbers of each half sum to 60 + 6 + 8 + 16 = 90, and 180 for the whole list.
		// That matches the 180-tick firing cycle in DoPlay, whose two charges start at cycle ticks
		// 0 and 90.
		this.anims.Add("revolverFire", new int[]
		{
			96,
			60,
			31,
			6,
			32,
			8,
			30,
			16,
			96,
			60,
			33,
			6,
			34,
			8,
			30,
			16
		});
		this.anims.Add("turningBackFire", new int[]
		{
			29,
			8,
			28,
			8,
			27,
			8,
			26,
			8,
			25,
			8,
			900,
			1000
		});
		// Played when DoGetHurt moves the fight into stage 2; the scripted intro in DoPlay then
		// counts playTime up to 466 before the chainsaw fight starts.
		this.anims.Add("intro", new int[]
		{
			107,
			263,
			108,
			10,
			109,
			10,
			110,
			10,
			111,
			10,
			112,
			24,
			113,
			10,
			114,
			10,
			112,
			39,
			113,
			10,
			114,
			10,
			112,
			1000
		});
		this.anims.Add("idle2", new int[]
		{
			6,
			12,
			97,
			7,
			98,
			7,
			99,
			12,
			98,
			7,
			97,
			7
		});
		this.anims.Add("run", new int[]
		{
			0,
			5,
			1,
			5,
			2,
			5,
			3,
			5,
			4,
			5,
			5,
			5
		});
		this.anims.Add("jump", new int[]
		{
			102,
			5,
			103,
			5,
			104,
			4,
			105,
			14,
			106,
			11,
			105,
			12,
			104,
			8,
			102,
			5,
			103,
			5,
			102,
			1000
		});
		this.anims.Add("turn", new int[]
		{
			100,
			16,
			101,
			1000
		});
		this.anims.Add("dying", new int[]
		{
			10,
			125,
			11,
			8,
			12,
			8,
			13,
			8,
			14,
			8,
			15,
			8,
			16,
			1000
		});
		this.SetAnim("idle", false);
		this.animate = true;
		this.SetDir(1, false);
		this.enemy.SetPos(this.x, this.y - this.yOffset);
		this.enemy.SetActive(true);
		this.enemy.SetLayer("Enemies2");
		// Status starts at init so the first FrameEvent only fetches audio sources and switches to
		// play; DoPlay first runs on the second tick.
		this.status = "init";
		this.playStatus = "none";
		this.time = 0;
		this.camEaseX = new Easing(0f);
		this.camEaseY = new Easing(0f);
		// Clip keys registered here are looked up by name later through levelClips,
		// PlayLevelGameSound and PlayVoice, so each key used in the rest of the class must appear
		// in this list.
		this.snd.AddLevelClip("Effects/Effects/RingoEngines", "Audio/Effects/Effects/RingoEngines");
		string audioFolder = "Audio/Enemies/RingoRoadRage/";
		this.snd.AddLevelClip("BlasterRingo", audioFolder + "BlasterRingo");
		this.snd.AddLevelClip("ChainsawAttack", audioFolder + "ChainsawAttack");
		this.snd.AddLevelClip("ChainsawKickstart", audioFolder + "ChainsawKickstart");
		this.snd.AddLevelClip("EnemySawIdle", audioFolder + "ChainsawIdle");
		this.snd.AddLevelClip("EnemySawStart", "Audio/Enemies/Enemies/chainsaw_start");
		this.snd.AddLevelClip("EnemySawLoop", "Audio/Enemies/Enemies/chainsaw_loop");
		this.snd.AddLevelClip("EnemySawStop", "Audio/Enemies/Enemies/chainsaw_end");
		this.snd.AddLevelClip("VortexAppear", audioFolder + "VortexAppear");
		this.snd.AddLevelClip("VortexFire", audioFolder + "VortexFire");
		this.snd.AddLevelClip("VortexReload", audioFolder + "VortexReload");
		this.snd.AddLevelClip("JeffReload1", this.voiceAddress + "JeffReload1");
		this.snd.AddLevelClip("JeffReload2", this.voiceAddress + "JeffReload2");
		this.snd.AddLevelClip("RingoHonk", audioFolder + "Horn");
		this.snd.AddLevelClip("RingoCarBounce", audioFolder + "CarBounce");
		this.snd.AddLevelClip("RingoCarSwoosh", audioFolder + "CarSwoosh");
		this.snd.AddLevelClip("RingoCarHorns", audioFolder + "CarHorns");
		// The two extra weapon pickups are placed only in a two-player game.
		if (this.main.gameData.players == 2)
		{
			this.gfx.GetPickup("ak47", 2943f, 180f, 0, "", 90, 1, 1f);
			this.gfx.GetPickup("uzi", 3095f, 240f, 0, "", 150, 1, 1f);
		}
		// The Intro2, Attack, Fire and Reload keys carry the enemyVersion suffix because the
		// PlayVoice calls for those lines append it too; the other voice keys do not.
		this.snd.AddLevelClip("Intro2" + this.enemyVersion, this.voiceAddress + "Intro2");
		this.snd.AddLevelClip("CabinDestroyed", this.voiceAddress + "CabinDestroyed");
		this.snd.AddLevelClip("VortexDestroyed", this.voiceAddress + "VortexDestroyed");
		// The loop counts match the wraps of the rotating indexes used in DoPlay. artilleryIndex,
		// fireIndex, reloadIndex and lastLineIndex cycle through 1-3, attackIndex through 1-5 and
		// roadRageIndex through 1-8, so a longer rotation needs a longer loop here.
		for (int i = 1; i <= 3; i++)
		{
			this.snd.AddLevelClip("Artillery" + i, this.voiceAddress + "Artillery" + i);
		}
		for (int j = 1; j <= 5; j++)
		{
			this.snd.AddLevelClip("Attack" + j + this.enemyVersion, this.voiceAddress + "Attack" + j);
		}
		for (int k = 1; k <= 3; k++)
		{
			this.snd.AddLevelClip("Fire" + k + this.enemyVersion, this.voiceAddress + "Fire" + k);
		}
		for (int l = 1; l <= 3; l++)
		{
			this.snd.AddLevelClip("LastLines" + l, this.voiceAddress + "LastLines" + l);
		}
		for (int m = 1; m <= 3; m++)
		{
			this.snd.AddLevelClip("Reload" + m + this.enemyVersion, this.voiceAddress + "Reload" + m);
		}
		for (int n = 1; n <= 8; n++)
		{
			this.snd.AddLevelClip("RoadRage" + n, this.voiceAddress + "RoadRage" + n);
		}
		// There is a fixed pool of 40 bullet-hole decals for the cabin, used in order by
		// ReactToShot. The frame cycles through 378, 379 and 380 (holeIndex % 3).
		this.bulletHoles = new SpriteObject[40];
		for (int holeIndex = 0; holeIndex < this.bulletHoles.Length; holeIndex++)
		{
			this.bulletHoles[holeIndex] = new SpriteObject(this.main, "RingoBulletHole" + holeIndex, this.gfx.GetEffectFrame(378 + holeIndex % 3), 0, 0, null, "Enemies2", -1, 1f, 1f, false);
		}
		// There is one audio source slot per car, matching the first half of the car array, and
		// wheels never get one. The slots start null and StartCar fills them on demand.
		this.carSource = new AudioSource[3];
		// The emoPos indexes are the same numbers that appear as frames in the anim lists above,
		// for example 0-5 from run, 97-99 from idle2, 100-101 from turn, 102-106 from jump and
		// 107-114 from intro.
		base.SetEmoticonVars(-10f, -28f, 200);
		this.emoPos[0] = new Vector2(6f, -49f);
		this.emoPos[1] = new Vector2(6f, -49f);
		this.emoPos[2] = new Vector2(6f, -49f);
		this.emoPos[3] = new Vector2(6f, -49f);
		this.emoPos[4] = new Vector2(6f, -49f);
		this.emoPos[5] = new Vector2(6f, -49f);
		this.emoPos[6] = new Vector2(-4f, -49f);
		this.emoPos[10] = new Vector2(8f, -46f);
		this.emoPos[11] = new Vector2(7f, -54f);
		this.emoPos[12] = new Vector2(18f, -45f);
		this.emoPos[13] = new Vector2(22f, -20f);
		this.emoPos[17] = new Vector2(-12f, -27f);
		this.emoPos[18] = new Vector2(-9f, -27f);
		this.emoPos[19] = new Vector2(-8f, -27f);
		this.emoPos[20] = new Vector2(-8f, -26f);
		this.emoPos[21] = new Vector2(-9f, -27f);
		this.emoPos[22] = new Vector2(-10f, -26f);
		this.emoPos[23] = new Vector2(-11f, -25f);
		this.emoPos[24] = new Vector2(-9f, -27f);
		this.emoPos[25] = new Vector2(-12f, -28f);
		this.emoPos[26] = new Vector2(-9f, -27f);
		this.emoPos[27] = new Vector2(-8f, -27f);
		this.emoPos[28] = new Vector2(-4f, -28f);
		this.emoPos[29] = new Vector2(-3f, -27f);
		this.emoPos[30] = new Vector2(-3f, -24f);
		this.emoPos[31] = new Vector2(-2f, -24f);
		this.emoPos[32] = new Vector2(-2f, -24f);
		this.emoPos[33] = new Vector2(-3f, -24f);
		this.emoPos[34] = new Vector2(-3f, -24f);
		this.emoPos[35] = new Vector2(-8f, -25f);
		this.emoPos[36] = new Vector2(-5f, -27f);
		this.emoPos[37] = new Vector2(-4f, -26f);
		this.emoPos[38] = new Vector2(-3f, -28f);
		this.emoPos[39] = new Vector2(-3f, -27f);
		this.emoPos[40] = new Vector2(-3f, -27f);
		this.emoPos[96] = new Vector2(-3f, -24f);
		this.emoPos[97] = new Vector2(-2f, -48f);
		this.emoPos[98] = new Vector2(-1f, -48f);
		this.emoPos[99] = new Vector2(0f, -46f);
		this.emoPos[100] = new Vector2(-9f, -49f);
		this.emoPos[101] = new Vector2(-5f, -51f);
		this.emoPos[102] = new Vector2(-5f, -43f);
		this.emoPos[103] = new Vector2(-5f, -41f);
		this.emoPos[104] = new Vector2(-11f, -47f);
		this.emoPos[105] = new Vector2(-10f, -55f);
		this.emoPos[106] = new Vector2(-1f, -54f);
		this.emoPos[107] = new Vector2(-3f, -51f);
		this.emoPos[108] = new Vector2(-4f, -48f);
		this.emoPos[109] = new Vector2(-6f, -42f);
		this.emoPos[110] = new Vector2(-6f, -40f);
		this.emoPos[111] = new Vector2(-6f, -42f);
		this.emoPos[112] = new Vector2(-5f, -50f);
		this.emoPos[113] = new Vector2(-5f, -50f);
		this.emoPos[114] = new Vector2(-5f, -50f);
		// The vortex parts form a hierarchy: cannon and metalBars are children of container, and
		// metalCork is a child of cannon, so UpdateAnim moving the cannon up and down carries the
		// cork with it. SetVortexFrame switches cannon, bars and cork on at frame 6.
		this.container = new SpriteObject(this.main, "container", this.cannonFrames[0], (int)this.x - 88, (int)this.y + 30, this.gfx.levelSprite.transform, "Enemies2", 1, 1f, 1f, true);
		this.cannon = new SpriteObject(this.main, "cannon", this.frames[8], -26, -19, this.container.GetTransform(), "Enemies2", 2, 1f, 1f, false);
		this.metalBars = new SpriteObject(this.main, "metalbars", this.cannonFrames[7], 8, -8, this.container.GetTransform(), "Enemies2", 3, 1f, 1f, false);
		this.metalCork = new SpriteObject(this.main, "metalCork", this.frames[70], 26, -13, this.cannon.GetTransform(), "Enemies2", 4, 1f, 1f, false);
		// The chainsaw hangs off the boss sprite's transform, so the positions DoPlay sets for
		// each animation frame are offsets from the boss.
		this.chainsaw = new SpriteObject(this.main, "chainsaw", this.frames[61], 0, 0, this.enemy.GetTransform(), "Enemies1", 1, 1f, 1f, false);
		// In stage 0 this 1000 by 19 rectangle is the laser's hurt area, placed by UpdateAnim. The
		// stage 2 intro replaces it with a 20 by 15 box for the chainsaw.
		this.weaponCollider = new Rect(0f, 0f, 1000f, 19f);
		this.cabin = new SpriteObject(this.main, "cabin", this.frames[9], (int)this.x - 18, (int)this.y + 22, this.gfx.levelSprite.transform, "Enemies2", -2, 1f, 1f, true);
		this.jeff = new SpriteObject(this.main, "Jeff", this.frames[41], (int)this.x - 46, (int)this.y + 11, this.gfx.levelSprite.transform, "Enemies2", -1, 1f, 1f, true);
		this.jeffEmoticon = new Emoticon(this.main, this.game.hud.GetPortrait("Jeff"), 2);
		this.exhaust1 = new SpriteObject(this.main, "exhaust1", this.frames[59], (int)this.x - 24, (int)this.y - 43, this.gfx.levelSprite.transform, "Enemies2", -2, 1f, 1f, true);
		this.exhaust2 = new SpriteObject(this.main, "exhaust2", this.frames[60], (int)this.x - 45, (int)this.y - 42, this.gfx.levelSprite.transform, "Enemies2", -2, 1f, 1f, true);
		// These are three interchangeable car sprite sets. StartCar picks one at random for each
		// car slot, and carSprite remembers which.
		this.carFrames = new Sprite[3][];
		this.carFrames[0] = this.gfx.GetLevelGfx("LevelObjects/CarCrate");
		this.carFrames[1] = this.gfx.GetLevelGfx("LevelObjects/CarCrate_1");
		this.carFrames[2] = this.gfx.GetLevelGfx("LevelObjects/CarCrate_2");
		// Slots 0-2 are cars and slots 3-5 are wheels. DoPlay tells them apart by comparing the
		// index with half the array length, so both halves must stay the same size, and carSource,
		// carJumpIndex and carSprite must keep matching lengths.
		this.car = new SpriteObject[6];
		this.car[0] = new SpriteObject(this.main, "car", this.carFrames[0][8], (int)this.x - 45, 256, this.gfx.levelSprite.transform, "Enemies2", 1, 1f, 1f, false);
		this.car[1] = new SpriteObject(this.main, "car", this.carFrames[0][8], (int)this.x - 45, 256, this.gfx.levelSprite.transform, "Enemies2", 1, 1f, 1f, false);
		this.car[2] = new SpriteObject(this.main, "car", this.carFrames[0][8], (int)this.x - 45, 256, this.gfx.levelSprite.transform, "Enemies2", 1, 1f, 1f, false);
		this.car[3] = new SpriteObject(this.main, "wheel", this.carFrames[0][19], 0, 0, this.gfx.levelSprite.transform, "Enemies2", 1, 1f, 1f, false);
		this.car[4] = new SpriteObject(this.main, "wheel", this.carFrames[0][19], 0, 0, this.gfx.levelSprite.transform, "Enemies2", 1, 1f, 1f, false);
		this.car[5] = new SpriteObject(this.main, "wheel", this.carFrames[0][19], 0, 0, this.gfx.levelSprite.transform, "Enemies2", 1, 1f, 1f, false);
		// This is the hurt box for a car. DoPlay centres it horizontally on the car each tick,
		// with its bottom at the car's y.
		this.carCollider = new Rect(0f, 0f, 18f, 28f);
		// There is one vertical easing per car slot. Its value is added to the road height of 262
		// each tick to make the bounce.
		this.carEaseY = new Easing[]
		{
			new Easing(0f),
			new Easing(0f),
			new Easing(0f),
			new Easing(0f),
			new Easing(0f),
			new Easing(0f)
		};
		// The eight missiles form a pool. DoPlay starts them in order from missileIndex during a
		// barrage and updates all eight every tick.
		this.missiles = new Missile[8];
		for (int missileSlot = 0; missileSlot < this.missiles.Length; missileSlot++)
		{
			this.missiles[missileSlot] = new Missile(this.main);
		}
		this.keepActive = true;
		// This overrides the 0 set above, so the stage 0 timer starts at 50 and the first cannon
		// cycle at 800 comes 750 ticks into play.
		this.time = 50;
		base.SetHitSize(100, 15, 64, 16, true);
		// Laser segments sit 22 px apart going left from the cannon: segment 0 is 38 px left of
		// container plus cannon x, and segment 38 is 874 px left. UpdateAnim sets their y every
		// tick, and they exist only until stage 0 ends.
		this.laser = new SpriteObject[39];
		for (int segment = 0; segment < this.laser.Length; segment++)
		{
			this.laser[segment] = new SpriteObject(this.main, "laserPart" + segment, null, (int)(this.container.x + this.cannon.x) - 38 - segment * 22, 0, this.gfx.levelSprite.transform, "Enemies2", 3, 1f, 1f, false);
		}
	}

	/// <summary>
	/// Re-applies the base handling for the new player count, then calls SetHealthToAttack with 120
	/// on every change.
	/// </summary>
	public override void ChangedPlayerNumber(int inCount)
	{
		base.ChangedPlayerNumber(inCount);
		base.SetHealthToAttack(120);
	}

	/// <summary>
	/// Hands camera control to this object and snaps camPos to the boss at once, with no smoothing
	/// lag.
	/// </summary>
	public void StartCamera()
	{
		this.game.objectMoveCam = true;
		this.camPos = this.GetCamPos(true);
	}

	/// <summary>
	/// Runs once per tick. Hurt control runs first in every status. The status then picks play,
	/// dying or the one-time init. The material copy and engine sound below run whatever the status
	/// is, and the return value is isOK.
	/// </summary>
	public override bool FrameEvent()
	{
		this.DoHurtControlFrameEvent();
		if (this.status == Enemy2.PLAY)
		{
			this.DoPlay();
		}
		else if (this.status == "dying")
		{
			this.DoDying();
		}
		else if (this.status == "init")
		{
			// Runs once: the engine loop starts, and weaponSource is taken and loaded with the
			// vortex fire clip, which UpdateAnim plays when the laser starts. The chainsaw stage
			// later swaps this clip.
			this.StartEngineSound();
			this.weaponSource = this.snd.GetEnemyAudioSource();
			this.weaponSource.clip = this.snd.levelClips["VortexFire"];
			this.status = Enemy2.PLAY;
		}
		// The camera is left alone while dying.
		if (this.status != "dying")
		{
			this.DoMoveCam();
		}
		// When the boss sprite's material object changes, the same material is copied to the parts
		// of the current stage. Those are cannon and cork in stage 0, cabin, exhausts and bullet
		// holes in stage 1, and the chainsaw in stage 2.
		if (this.enemy.renderer.material != this.material)
		{
			this.material = this.enemy.renderer.material;
			if (this.stage == 0)
			{
				this.cannon.renderer.material = this.material;
				this.metalCork.renderer.material = this.material;
			}
			else if (this.stage == 1)
			{
				this.cabin.renderer.material = this.material;
				this.exhaust1.renderer.material = this.material;
				this.exhaust2.renderer.material = this.material;
				for (int i = 0; i < this.bulletHoles.Length; i++)
				{
					this.bulletHoles[i].renderer.material = this.material;
				}
			}
			else
			{
				this.chainsaw.renderer.material = this.material;
			}
		}
		// Engine volume and pan follow the camera on every tick, including while dying, until
		// StopEngineSound clears the source.
		this.DoEngineSound();
		return this.isOK;
	}

	/// <summary>
	/// One play tick. It advances time, updates cars, wheels and missiles, fires the timed events
	/// for the current stage, then runs the stage's own logic. CheckShot, UpdateAnim and the boss
	/// health bar update last, in that order.
	/// </summary>
	private void DoPlay()
	{
		this.time++;
		this.CheckHitFlash();
		// The closest player is refreshed each tick, and the stage 2 state machine reads its
		// position and speed.
		this.player = this.game.GetClosestPlayer(this.x, this.y, true);
		// Each active slot moves 3 px left per tick along a road at y 262, offset by its bounce
		// easing.
		for (int i = 0; i < this.car.Length; i++)
		{
			if (this.car[i].isActive)
			{
				int slotKind;
				if (i < this.car.Length / 2)
				{
					slotKind = 0;
				}
				else
				{
					slotKind = 1;
				}
				bool isWheel = slotKind != 0;
				this.car[i].time++;
				this.car[i].SetPos(this.car[i].x - 3f, 262f + this.carEaseY[i].FrameEvent());
				if (!isWheel)
				{
					// Cars cycle through sprites 13 down to 8, one step every 8 ticks, or every 4
					// once the jump index reaches 2. Example: car time 20 with index 0 gives 20 /
					// 8 = 2, so sprite 13 - 2 = 11.
					this.car[i].SetSprite(this.carFrames[this.carSprite[i]][13 - this.car[i].time / ((this.carJumpIndex[i] >= 2) ? 4 : 8) % 6]);
					// Pan is the car's horizontal distance from the players' centre divided by
					// 250, and the volume falls off with the same distance.
					this.carSource[i].panStereo = (this.car[i].x - this.game.GetPlayerCenterX()) / 250f;
					this.carSource[i].volume = this.snd.GetDistanceVolume(this.car[i].x - this.game.GetPlayerCenterX(), 400f, 1.3f, 0f);
					if (this.car[i].time % 8 == 0)
					{
						this.game.effects.AddEffect("smoke3", 4, this.car[i].x, this.car[i].y - 20f, 0f, 0f, (UnityEngine.Random.value > 0.5) ? 1 : -1, null, "Level", 1, 0, null, 0, 1f, 1f);
					}
					// Each tick a car has a 15 percent chance of shedding a small animated debris
					// piece from sprites 35-41, and a 1 percent chance of a larger one from
					// sprites 28-34.
					if (UnityEngine.Random.value < 0.15f)
					{
						this.game.flyingObjects.StartLargeDebris(new Sprite[]
						{
							this.carFrames[this.carSprite[i]][35],
							this.carFrames[this.carSprite[i]][36],
							this.carFrames[this.carSprite[i]][37],
							this.carFrames[this.carSprite[i]][38],
							this.carFrames[this.carSprite[i]][39],
							this.carFrames[this.carSprite[i]][40],
							this.carFrames[this.carSprite[i]][41]
						}, this.car[i].x, this.car[i].y, -3f + UnityEngine.Random.Range(-3f, 3f), UnityEngine.Random.Range(-4f, 0f), 1, 0, 8, 0, 0f).SetAnimation(3, true, true, true);
					}
					if (UnityEngine.Random.value < 0.01f)
					{
						this.game.flyingObjects.StartLargeDebris(new Sprite[]
						{
							this.carFrames[this.carSprite[i]][28],
							this.carFrames[this.carSprite[i]][29],
							this.carFrames[this.carSprite[i]][30],
							this.carFrames[this.carSprite[i]][31],
							this.carFrames[this.carSprite[i]][32],
							this.carFrames[this.carSprite[i]][33],
							this.carFrames[this.carSprite[i]][34]
						}, this.car[i].x, this.car[i].y, -3f + UnityEngine.Random.Range(-2f, 2f), UnityEngine.Random.Range(-3f, 0f), 1, 0, 8, 0, 0f).SetAnimation(3, true, true, true);
					}
				}
				else
				{
					// Wheels animate through sprites 19-21 using the boss time rather than their
					// own, so all wheels turn in step.
					this.car[i].SetSprite(this.carFrames[0][19 + this.time / 8 % 3]);
				}
				// carJumpIndex drives the bounce sequence. An even index starts a fall from height
				// back to 0. An odd index lands and starts the next rise, except from index 3
				// onward, where the object breaks apart and is deactivated. Example: index 0 gives
				// a duration of 53 ticks and a height of -110. Index 2 gives 36 ticks and -75.
				if (this.carEaseY[i].IsDone() && this.carJumpIndex[i] < 10)
				{
					int duration = (160 - this.carJumpIndex[i] * 25) / 3;
					int height = -(110 - (this.carJumpIndex[i] + 1) / 2 * 35);
					if (this.carJumpIndex[i] % 2 == 0)
					{
						this.carEaseY[i].Start(height, 0f, duration, false, true, false);
					}
					else if (this.carJumpIndex[i] >= 2)
					{
						// The debris is a wheel's current sprite, or a car's sprites 8-13 from its
						// set. Switching the slot off stops DoPlay updating it until StartCar or
						// StartWheel reuses it.
						if (isWheel)
						{
							this.game.flyingObjects.StartLargeDebris(new Sprite[]
							{
								this.car[i].GetSprite()
							}, this.car[i].x, this.car[i].y, -3f, 3f, 1, 0, 8, 0, 0f).SetAnimation(2, true, false, true).SetLayer("Walls");
						}
						else
						{
							// The car's swoosh source is returned and nulled, so StartCar takes a
							// fresh one the next time this slot is used.
							this.snd.ReturnEnemyLoop(this.carSource[i], true);
							this.carSource[i] = null;
							this.game.flyingObjects.StartLargeDebris(new Sprite[]
							{
								this.carFrames[this.carSprite[i]][8],
								this.carFrames[this.carSprite[i]][9],
								this.carFrames[this.carSprite[i]][10],
								this.carFrames[this.carSprite[i]][11],
								this.carFrames[this.carSprite[i]][12],
								this.carFrames[this.carSprite[i]][13]
							}, this.car[i].x, this.car[i].y, -3f, 3f, 1, 0, 8, 0, 0f).SetAnimation(2, true, false, true).SetLayer("Walls");
						}
						this.car[i].SetActive(false);
					}
					else
					{
						// Index 1 is the only odd index that lands without breaking. A wheel gets
						// a dust puff; a car sheds its first debris, plays its bounce and shakes
						// the camera.
						if (isWheel)
						{
							this.game.effects.AddEffect("smoke1", 4, this.car[i].x, this.car[i].y, 0f, 0f, 1, null, "Effects", 0, 0, null, 0, 1f, 1f);
						}
						else
						{
							if (this.carJumpIndex[i] == 1)
							{
								this.game.flyingObjects.StartLargeDebris(new Sprite[]
								{
									this.carFrames[this.carSprite[i]][19],
									this.carFrames[this.carSprite[i]][20],
									this.carFrames[this.carSprite[i]][21]
								}, this.car[i].x, this.car[i].y, -3f, -2f, 1, 0, 8, 0, 0f).SetAnimation(20, true, true, true).SetLayer("Walls");
								int j = 0;
								// Random.Range with ints excludes the upper bound, so 1 to 3
								// chunks are thrown.
								int pieceCount = UnityEngine.Random.Range(1, 4);
								while (j < pieceCount)
								{
									// Each chunk loops the six sprites 22-27, starting at a random
									// one. Example: firstPiece 4 gives sprites 26, 27, 22, 23, 24,
									// 25.
									int firstPiece = UnityEngine.Random.Range(0, 6);
									this.game.flyingObjects.StartLargeDebris(new Sprite[]
									{
										this.carFrames[this.carSprite[i]][22 + firstPiece],
										this.carFrames[this.carSprite[i]][22 + (1 + firstPiece) % 6],
										this.carFrames[this.carSprite[i]][22 + (2 + firstPiece) % 6],
										this.carFrames[this.carSprite[i]][22 + (3 + firstPiece) % 6],
										this.carFrames[this.carSprite[i]][22 + (4 + firstPiece) % 6],
										this.carFrames[this.carSprite[i]][22 + (5 + firstPiece) % 6]
									}, this.car[i].x, this.car[i].y, UnityEngine.Random.Range(-4f, 3f), UnityEngine.Random.Range(1f, 5f), 1, UnityEngine.Random.Range(1, 3), 11, 0, 0.6f).SetAnimation(20, true, false, true).SetLayer("Walls").SetBounceEffect("smoke1");
									j++;
								}
								this.game.flyingObjects.StartLargeDebris(new Sprite[]
								{
									this.carFrames[this.carSprite[i]][15],
									this.carFrames[this.carSprite[i]][16],
									this.carFrames[this.carSprite[i]][17],
									this.carFrames[this.carSprite[i]][18]
								}, this.car[i].x, this.car[i].y, UnityEngine.Random.Range(-2f, 2f), UnityEngine.Random.Range(1f, 4f), 1, 0, 8, 0, 0f).SetAnimation(20, true, true, true).SetLayer("Walls");
							}
							this.game.effects.AddEffect("smoke3", 4, this.car[i].x, this.car[i].y - 20f, 0f, 0f, 1, null, "Effects", 0, 0, null, 0, 1f, 1f);
							// The swoosh source that StartCar played is played again on landing,
							// so this step needs the slot's source to still be set.
							this.carSource[i].Play();
							this.game.BounceCam(5f, 7f);
							this.snd.PlayLevelGameSound("RingoCarBounce", this.x - this.game.GetPlayerCenterX(), 1f);
						}
						// Index 1 starts the rise for the second hop. Example: duration (160 - 25)
						// / 3 = 45 ticks, up to a height of -(110 - 1 * 35) = -75. Index 2 then
						// falls from -75 back to 0, and index 3 breaks the object.
						this.carEaseY[i].Start(0f, height, duration, false, false, true);
					}
					// The index advances only when an easing finishes, so each step lasts exactly
					// one easing.
					this.carJumpIndex[i]++;
				}
				// Only cars hurt players, and not during the paused stage 2 intro; wheels never
				// do.
				if (!isWheel && !this.paused)
				{
					this.carCollider.x = this.car[i].x - this.carCollider.width * 0.5f;
					this.carCollider.y = this.car[i].y - this.carCollider.height;
					this.game.CheckRectHurtPlayers(this.carCollider, -1, 3f, -1f, 20, 2, false, false, false, 3);
				}
			}
		}
		// After a barrage the counter passes 700 and is sent back to -60, giving a 60-tick
		// lead-in. Stage 2 is excluded, so there the count is never reset.
		if (this.missileTime > 700 && this.stage != 2)
		{
			this.missileTime = -60;
			this.missileFireIndex++;
		}
		// A negative count advances only while at least one present player, projected 20 ticks
		// ahead by locX + speedX * 20, is at or left of 3080 + stage * 70. Otherwise stages 0 and
		// 1 write 701, which the check above turns into -60 on the next tick, bumping
		// missileFireIndex on each held tick. Example: a player at 3100 moving at -2 projects to
		// 3060, so the count advances.
		if (this.missileTime < 0 && !(this.game.playerOnA && this.game.player.locX + this.game.player.speedX * 20f <= 3080 + this.stage * 70) && !(this.game.playerOnB && this.game.playerB.locX + this.game.playerB.speedX * 20f <= 3080 + this.stage * 70))
		{
			if (this.stage != 2)
			{
				this.missileTime = 701;
			}
			else
			{
				// Stage 2 instead keeps a held negative count at -5 or lower, so it cannot reach 0
				// while held.
				this.missileTime = Mathf.Min(this.missileTime, -5);
			}
		}
		else
		{
			this.missileTime++;
		}
		// At 0 a barrage begins. The air-strike pose shows only if the boss is idle, and an
		// artillery line plays only if no voice is running and the vortex reaction is not pending.
		// The missile pool restarts from slot 0.
		if (this.missileTime == 0 && this.stage != 2)
		{
			if (this.animVer == "idle")
			{
				this.SetAnim("callAirStrike", false);
			}
			if (!this.voice.IsPlaying() && this.vortexDestroyedReactionTimer <= 0)
			{
				this.PlayVoice("Artillery" + this.artilleryIndex, true, true, null);
				this.artilleryIndex = this.artilleryIndex % 3 + 1;
			}
			this.missileIndex = 0;
		}
		// Missiles launch every 30 ticks from count 60: slot 0 at 60 up to slot 6 at 240, and slot
		// 7 at 270 only in stage 1. Stage 0 barrages therefore have seven missiles and stage 1
		// barrages eight. Example: slot 2 with missileFireIndex 5 launches at 120 with arguments
		// 152 and 2800 + 120 + 1 * 14 = 2934.
		if (this.missileTime == this.missileIndex * 30 + 60 && (this.missileIndex < 7 || this.stage == 1))
		{
			this.missiles[this.missileIndex].Start(100 + this.missileIndex * 26, 2800 + this.missileIndex * 60 + this.missileFireIndex % 4 * 14);
			this.missileIndex = (this.missileIndex + 1) % this.missiles.Length;
		}
		// At count 300 there is a 30 percent chance of a warning. The player furthest from the
		// boss, if more than 260 px away, calls it out with a delay argument of max(1, 500 -
		// distance). Example: 300 px away gives 200.
		if (this.missileTime == 300 && UnityEngine.Random.value < 0.3f)
		{
			Player furthestPlayer = this.game.GetFurthestPlayer(this.x, this.y);
			float distance = Mathf.Abs(this.x - furthestPlayer.locX);
			if (distance > 260f)
			{
				furthestPlayer.StartVoiceDelayed("special", "Incoming" + UnityEngine.Random.Range(1, 4), (int)Mathf.Max(1f, 500f - distance), false, 5f, 0.5f);
			}
		}
		// All missiles update every tick, including while paused, and each receives the paused
		// flag.
		for (int k = 0; k < this.missiles.Length; k++)
		{
			this.missiles[k].DoPlay(this.paused);
		}
		// Car, wheel, honk and road-rage timings run only while not paused. A car starts at 530 in
		// every stage.
		if (!this.paused)
		{
			if (this.time == 530)
			{
				this.StartCar();
			}
			// Stage 2 packs more traffic into its 920-tick loop: horns and a wheel at 145, 470 and
			// 740, and cars at 205, 530 and 800.
			if (this.stage == 2)
			{
				if (this.time == 470 || this.time == 740 || this.time == 145)
				{
					this.snd.PlayLevelGameSound("RingoCarHorns", this.x - this.game.GetPlayerCenterX(), 1f);
					this.StartWheel();
				}
				if (this.time == 800)
				{
					this.StartCar();
				}
				if (this.time == 205)
				{
					this.StartCar();
				}
			}
			else if (this.time == 530 && !this.voice.IsPlaying() && this.vortexDestroyedReactionTimer <= 0)
			{
				// In stages 0 and 1 the road-rage line at 530 plays only when no voice is running
				// and the vortex reaction is not pending. The index advances only when the line
				// plays.
				this.PlayVoice("RoadRage" + this.roadRageIndex, true, true, null);
				this.roadRageIndex = this.roadRageIndex % 8 + 1;
			}
			else if (this.time == 450)
			{
				// A honk at 450 and a wheel with horns at 470 lead into the car at 530.
				this.SetAnim("honk", false);
				this.snd.PlayLevelGameSound("RingoHonk", this.x - this.game.GetPlayerCenterX(), 1f);
			}
			else if (this.time == 470)
			{
				this.snd.PlayLevelGameSound("RingoCarHorns", this.x - this.game.GetPlayerCenterX(), 1f);
				this.StartWheel();
			}
			// Stage 1 repeats the sequence later in its 920-tick loop: a honk at 720, a wheel at
			// 740, and a car plus a second road-rage line at 800.
			if (this.stage == 1)
			{
				if (this.time == 800 && !this.voice.IsPlaying() && this.vortexDestroyedReactionTimer <= 0)
				{
					this.PlayVoice("RoadRage" + this.roadRageIndex, true, true, null);
					this.roadRageIndex = this.roadRageIndex % 8 + 1;
				}
				else if (this.time == 720)
				{
					this.SetAnim("honk", false);
					this.snd.PlayLevelGameSound("RingoHonk", this.x - this.game.GetPlayerCenterX(), 1f);
				}
				else if (this.time == 740)
				{
					this.snd.PlayLevelGameSound("RingoCarHorns", this.x - this.game.GetPlayerCenterX(), 1f);
					this.StartWheel();
				}
				if (this.time == 800)
				{
					this.StartCar();
				}
			}
		}
		// Counts down the 120 ticks set when the vortex is destroyed, then plays the reaction
		// line. While it runs, artillery and road-rage lines are held back.
		if (this.vortexDestroyedReactionTimer > 0)
		{
			this.vortexDestroyedReactionTimer--;
			if (this.vortexDestroyedReactionTimer == 0)
			{
				this.PlayVoice("VortexDestroyed", true, true, null);
			}
		}
		switch (this.stage)
		{
		case 0:
			// fireIndex starts at 0, so the first pass at 80 plays nothing and only moves the
			// index to 1. Later passes play Fire1, Fire2 and Fire3 in turn, and the index does not
			// advance while a voice is playing.
			if (this.time == 80 || this.time == 1680)
			{
				if (!this.voice.IsPlaying())
				{
					if (this.fireIndex != 0)
					{
						this.PlayVoice("Fire" + this.fireIndex + this.enemyVersion, true, true, null);
					}
					this.fireIndex = this.fireIndex % 3 + 1;
				}
			}
			// Reload lines come at 690, ahead of Jeff's warning at 790 and the cannon cycle at
			// 800.
			if (this.time == 690 || this.time == 1490)
			{
				if (!this.voice.IsPlaying())
				{
					this.PlayVoice("Reload" + this.reloadIndex + this.enemyVersion, true, true, null);
					this.reloadIndex = this.reloadIndex % 3 + 1;
				}
			}
			// Ten ticks before the cannon cycle, Jeff shows a warning emoticon and plays a random
			// reload sound, 1 or 2, since Range excludes 3.
			if (this.time == 790 || this.time == 1590)
			{
				this.jeffEmoticon.Start("!", this.jeff.sprite, 0f, -32f, 80, null);
				this.snd.PlayLevelGameSound("JeffReload" + UnityEngine.Random.Range(1, 3), this.x - this.game.GetPlayerCenterX(), 1f);
			}
			if (this.time == 1600)
			{
				this.SetCannonState("fire");
			}
			// Stage 0 runs on an 800-tick loop. Each wrap starts a 360-tick cannon cycle in
			// UpdateAnim and resets time to 0.
			if (this.time >= 800)
			{
				this.SetCannonState("fire");
				this.time = 0;
			}
			// Each tick has a 0.3 percent chance of playing the hint, if a player is on weaponId 0
			// and the furthest player is within 300 px and in play. Afterwards hintTimer counts
			// only while such a player exists, and passing 1200 allows the hint again.
			if (!this.playedHint)
			{
				if (UnityEngine.Random.value < 0.003f && ((this.game.playerOnA && this.game.player.weaponId == 0) || (this.game.playerOnB && this.game.playerB.weaponId == 0)))
				{
					Player furthestPlayer2 = this.game.GetFurthestPlayer(this.x, this.y);
					if (Mathf.Abs(this.x - furthestPlayer2.locX) < 300f && furthestPlayer2.InPlay(false, true))
					{
						this.playedHint = true;
						this.snd.PlayPlayerLevelClip(furthestPlayer2, "special", false, true, true, "Ringo2", null);
						this.hintTimer = 0;
					}
				}
			}
			else if ((this.game.playerOnA && this.game.player.weaponId == 0) || (this.game.playerOnB && this.game.playerB.weaponId == 0))
			{
				this.hintTimer++;
				if (this.hintTimer > 1200)
				{
					this.playedHint = false;
				}
			}
			// Stage 0 ends once health falls under 60 percent of startHealth. The vortex and Jeff
			// parts are thrown as debris and those sprites hidden, the hit box shrinks, the laser
			// segments are destroyed and the vortex sound stops. The 120-tick reaction timer
			// delays the line that comments on it.
			if (this.health < this.startHealth * 0.6f)
			{
				this.vortexDestroyedReactionTimer = 120;
				this.game.flyingObjects.StartLargeDebris(new Sprite[]
				{
					this.frames[67]
				}, this.container.x + this.cannon.x, this.container.y + this.cannon.y, -3f, -2f, 1, 0, 8, 0, 0f).SetLayer("Walls");
				this.game.flyingObjects.StartLargeDebris(new Sprite[]
				{
					this.frames[68]
				}, this.x - 80f, this.y - 35f, -1f, -4f, 1, 0, 8, 0, 0f).SetLayer("Walls");
				this.game.flyingObjects.StartLargeDebris(new Sprite[]
				{
					this.frames[69]
				}, this.x - 100f, this.y + 24f, -4f, 0f, 1, 0, 8, 0, 0f).SetLayer("Walls");
				this.game.flyingObjects.StartLargeDebris(new Sprite[]
				{
					this.frames[70]
				}, this.container.x + this.cannon.x + this.metalCork.x, this.container.y + this.cannon.y + this.metalCork.y, 1f, -1f, 1, 0, 8, 0, 0f).SetLayer("Walls");
				this.game.flyingObjects.StartLargeDebris(new Sprite[]
				{
					this.frames[71]
				}, this.x - 70f, this.y - 10f, -3f, -2f, 1, 0, 8, 0, 0f).SetLayer("Walls");
				this.game.flyingObjects.StartLargeDebris(new Sprite[]
				{
					this.frames[72]
				}, this.x - 80f, this.y + 10f, -3f, 0f, 1, 0, 8, 0, 0f).SetLayer("Walls");
				this.game.flyingObjects.StartLargeDebris(new Sprite[]
				{
					this.frames[73]
				}, this.x - 80f, this.y, -2f, -4f, 1, 0, 8, 0, 0f).SetLayer("Walls");
				this.game.flyingObjects.StartLargeDebris(new Sprite[]
				{
					this.frames[115]
				}, this.jeff.x, this.jeff.y, -1f, -1.5f, 1, 0, 8, 0, 0f).SetLayer("Walls");
				this.container.SetActive(false);
				this.cannon.SetActive(false);
				this.metalBars.SetActive(false);
				this.metalCork.SetActive(false);
				this.jeff.SetActive(false);
				this.stage++;
				this.game.StartBigExplosion(this.x - 95f, this.y, 1, 0f, 0f, "Effects", true, 0, 0, 1f, true);
				this.game.StartBigExplosion(this.x - 60f, this.y, 2, 0f, 0f, "Effects", true, 0, 0, 1f, true);
				base.SetHitSize(50, 15, 42, 22, true);
				// Laser segments are used only in stage 0, where UpdateAnim checks the stage, so
				// they are killed and nulled here; Kill checks for null later.
				if (this.laser != null)
				{
					for (int l = 0; l < this.laser.Length; l++)
					{
						this.laser[l].Kill();
					}
					this.laser = null;
				}
				// weaponSource is stopped but kept, because stage 2 reuses it for the chainsaw
				// sounds.
				this.weaponSource.Stop();
			}
			break;
		case 1:
			// Stage 1 loops every 920 ticks.
			if (this.time >= 920)
			{
				this.time = 0;
			}
			else if (this.time == 5 && this.game.camX / this.myRes + this.game.camWidth > 3420f)
			{
				// At tick 5 the revolver turns to fire only if the camera's right edge, camX /
				// myRes + camWidth, is past 3420.
				this.SetAnim("turningFire", false);
			}
			else if (this.time == 65 && this.animVer == "turningFire")
			{
				// If the turn is still showing at 65 the revolver starts firing, and the 180-tick
				// fire cycle below counts from this tick.
				this.SetAnim("revolverFire", false);
			}
			else if (this.time > 360 || this.game.camX / this.myRes + this.game.camWidth < 3420f)
			{
				// After tick 360, or once the camera's right edge falls back under 3420, the gun
				// turns back, but only on the first tick of animation frame 6 of revolverFire.
				if (this.animTime == 1 && this.animFrame == 6 && this.animVer == "revolverFire")
				{
					this.SetAnim("turningBackFire", false);
				}
			}
			if (this.animVer == "revolverFire")
			{
				// C#'s % keeps the sign of its left side, so before tick 65 cycleTick is negative
				// and none of the checks below match. Example: time 215 gives 150, the second
				// barrel's shot.
				int cycleTick = (this.time - 65) % 180;
				if (cycleTick == 0)
				{
					this.snd.PlayLevelGameSound("BlasterRingo", this.x - this.game.GetPlayerCenterX(), 1f);
					this.game.effects.AddEffect("blasterCharge", 2, -46f, -14f, 0f, 0f, -1, this.enemy.sprite, "Effects", 0, 0, null, 0, 1f, 1f);
				}
				// While charging, a charged-spark effect is added every 3 ticks from 10 to 58, 17
				// times, before the shot at 60.
				if (cycleTick >= 10 && cycleTick < 60 && (cycleTick - 10) % 3 == 0)
				{
					this.game.effects.AddEffect("blasterCharged", 2, -46f, -14f, 0f, 0f, -1, this.enemy.sprite, "Effects", 0, 0, null, 0, 1f, 1f);
				}
				if (cycleTick == 60)
				{
					// The bullet gets -12 as its x speed argument. The second barrel fires 90
					// ticks later from x - 37, y - 4 instead of x - 43, y - 14.
					this.game.AddEnemyBullet(19, this.x - 43f, this.y - 14f, -12f, 0f, -1, 1014, 10, true, 3, true);
				}
				if ((this.time - 65) % 180 == 90)
				{
					this.snd.PlayLevelGameSound("BlasterRingo", this.x - this.game.GetPlayerCenterX(), 1f);
					this.game.effects.AddEffect("blasterCharge", 2, -39f, -3f, 0f, 0f, -1, this.enemy.sprite, "Effects", 0, 0, null, 0, 1f, 1f);
				}
				if (cycleTick >= 100 && cycleTick < 150 && (cycleTick - 100) % 3 == 0)
				{
					this.game.effects.AddEffect("blasterCharged", 2, -39f, -3f, 0f, 0f, -1, this.enemy.sprite, "Effects", 0, 0, null, 0, 1f, 1f);
				}
				if (cycleTick == 150)
				{
					this.game.AddEnemyBullet(19, this.x - 37f, this.y - 4f, -12f, 0f, -1, 1014, 10, true, 3, true);
				}
			}
			break;
		case 2:
			// playTime counts only in stage 2, so the intro timeline below starts from 0; the
			// state machine later reuses it for each state.
			this.playTime++;
			if (this.paused)
			{
				// While paused, the stage 2 intro follows a fixed timeline: the cabin line at 90,
				// the kickstart at 329, the camera ease at 405, the saw start at 429, the
				// black-bar fade at 435 and the fight itself at 466.
				if (this.playTime == 90)
				{
					this.PlayVoice("CabinDestroyed", true, true, null);
				}
				else if (this.playTime == 329)
				{
					this.weaponSource.clip = this.snd.levelClips["ChainsawKickstart"];
					this.weaponSource.Play();
				}
				else if (this.playTime == 429)
				{
					this.weaponSource.clip = this.snd.levelClips["EnemySawStart"];
					this.weaponSource.Play();
				}
				else if (this.playTime == 405)
				{
					// The camera eases from where it is to the boss over 60 ticks. From 406 to 465
					// the target is refreshed each tick, so the ease tracks GetCamPos's smoothing.
					this.camPos = this.GetCamPos(true);
					this.camEaseX.Start((int)this.game.camX, (int)this.camPos.x, 60, false, false, false);
					this.camEaseY.Start((int)this.game.camY, (int)this.camPos.y, 60, false, false, false);
				}
				else if (this.playTime == 435)
				{
					this.main.GetBlackbars().FadeOut(null, 30);
				}
				else if (this.playTime == 466)
				{
					// The fight starts here. The saw loops, SetMoveOK is switched back on, and the
					// chainsaw hit box becomes 20 by 15. The boss faces left and runs, and
					// playTime restarts for the run state.
					this.weaponSource.loop = true;
					this.weaponSource.clip = this.snd.levelClips["EnemySawLoop"];
					this.weaponSource.Play();
					this.camToPart = 1;
					this.enemyHealthbar.SetBossBarTop(false);
					this.bountyName.SetBossPos(false);
					this.game.SetMoveOK(true, true);
					this.paused = false;
					this.weaponCollider = new Rect(0f, 0f, 20f, 15f);
					this.enemy.SetLayer("Enemies1");
					this.SetDir(-1, false);
					this.SetAnim("run", false);
					this.playStatus = "run";
					this.playTime = 0;
					this.voice.posX = 0f;
					this.chainsaw.SetActive(true);
				}
				if (this.playTime > 405 && this.playTime <= 465)
				{
					this.camPos = this.GetCamPos(true);
					this.camEaseX.UpdateEndValue(this.camPos.x);
					this.camEaseY.UpdateEndValue(this.camPos.y);
				}
			}
			else
			{
				// The 920-tick loop here only times the last-line voice at 220 and 680.
				if (this.time >= 920)
				{
					this.time = 0;
				}
				if (this.time == 220 || this.time == 680)
				{
					if (!this.voice.IsPlaying())
					{
						this.PlayVoice("LastLines" + this.lastLineIndex, true, true, null);
						this.lastLineIndex = this.lastLineIndex % 3 + 1;
					}
				}
				// playStatus is a state machine with four states: run, turn, idle2 and jump, each
				// counting its own playTime from 0. Any other value leaves the boss without state
				// logic for that tick.
				string currentPlayStatus = this.playStatus;
				if (currentPlayStatus != null)
				{
					if (!(currentPlayStatus == "run"))
					{
						if (!(currentPlayStatus == "turn"))
						{
							if (!(currentPlayStatus == "idle2"))
							{
								if (currentPlayStatus == "jump")
								{
									// A jump slows the boss by 7 percent per tick and adds 300
									// exhaustion on its first tick.
									this.speedX *= 0.93f;
									if (this.playTime == 1)
									{
										this.exhaustionMeter += 300f;
									}
									float jumpArc = 0f;
									if (this.playTime >= 15 && this.playTime <= 50)
									{
										// The jump arc is half a sine from tick 15 to 50. Example:
										// at tick 32 or 33, jumpArc is about 1, so the boss is 22 px
										// up and the blade is 46 px up.
										jumpArc = Mathf.Sin((this.playTime - 15) / 35f * 3.1415927f);
									}
									this.yOffset = -jumpArc * 22f;
									if (jumpArc != 0f && this.playTime % 4 == 0)
									{
										this.game.effects.AddEffect("smoke2", 4, this.x + (1f - jumpArc) * 17f * this.dir - 4f, this.y + this.yOffset - 23f, 0f, 0f, 1, null, "Effects", 0, 0, null, 0, 1f, 1f);
									}
									if (this.playTime == 1 && !this.voice.IsPlaying())
									{
										this.PlayVoice("Attack" + this.attackIndex + this.enemyVersion, false, true, null);
										this.attackIndex = this.attackIndex % 5 + 1;
									}
									if (this.playTime == 1)
									{
										this.weaponSource.Stop();
										this.weaponSource.PlayOneShot(this.snd.levelClips["ChainsawAttack"]);
									}
									if (this.playTime == 38)
									{
										// The boss turns round at tick 38, just after the top of
										// the arc at 32.5, so it lands facing the other way.
										this.SetDir(-this.dir, false);
									}
									if (this.playTime == 72)
									{
										// At 72 the boss rests if exhaustion is over 600, else it
										// jumps again. Example starting from 0 exhaustion: the
										// jumps bring it to 300, 600 and 900, so three jumps in a
										// row end in idle2.
										if (this.exhaustionMeter > 600f)
										{
											this.SetAnim("idle2", false);
											this.playStatus = "idle2";
											this.playTime = 0;
										}
										else
										{
											this.SetAnim("jump", true);
											this.playStatus = "jump";
											this.playTime = 0;
										}
									}
									// On the ground the blade box is centred 30 px ahead of the
									// boss. At the top of the arc, with jumpArc 1, it is centred
									// on the boss and 46 px higher.
									this.weaponCollider.x = this.x + (1f - jumpArc) * this.dir * 30f - this.weaponCollider.width / 2f;
									this.weaponCollider.y = this.y - 15f - jumpArc * 46f - this.weaponCollider.height;
								}
							}
							else
							{
								if (this.weaponSource.clip == this.snd.levelClips["EnemySawIdle"])
								{
									this.weaponSource.loop = true;
									this.weaponSource.clip = this.snd.levelClips["EnemySawIdle"];
									this.weaponSource.Play();
								}
								// idle2 resets exhaustion every tick, slows down and stops the saw
								// on entry. After 104 ticks it chooses jump if the player is
								// within 40 px and more than 30 px higher, else run.
								this.speedX *= 0.93f;
								this.exhaustionMeter = 0f;
								if (this.playTime == 1 && this.weaponSource.isPlaying && this.weaponSource.clip != this.snd.levelClips["EnemySawStop"])
								{
									this.weaponSource.loop = false;
									this.weaponSource.clip = this.snd.levelClips["EnemySawStop"];
									this.weaponSource.Play();
								}
								if (this.playTime % 20 == 0)
								{
									this.game.effects.AddEffect("smoke2", 4, this.x + 17 * this.dir - 4f, this.y - 23f, this.dir, 1f, 1, null, "Effects", 0, 0, null, 0, 1f, 1f);
								}
								if (this.playTime == 104)
								{
									this.speedX = 0f;
									string suggestion = "run";
									if (Mathf.Abs(this.x - this.player.locX) < 40f && this.player.locY < this.y - 30f)
									{
										suggestion = "jump";
									}
									this.SetAnim(suggestion, false);
									this.playStatus = suggestion;
									this.playTime = 0;
								}
							}
						}
						else
						{
							// Turning slows the boss by 10 percent a tick and stops the saw on
							// entry. It flips direction at tick 23 and then runs again.
							this.speedX *= 0.9f;
							if (this.playTime == 1 && this.weaponSource.isPlaying && this.weaponSource.clip != this.snd.levelClips["EnemySawStop"])
							{
								this.weaponSource.loop = false;
								this.weaponSource.clip = this.snd.levelClips["EnemySawStop"];
								this.weaponSource.Play();
							}
							if (this.playTime == 23)
							{
								this.SetDir(-this.dir, false);
								this.SetAnim("run", false);
								this.playStatus = "run";
								this.playTime = 0;
							}
						}
					}
					else
					{
						// Speed changes by 0.05 a tick toward dir and is capped at 2 either way,
						// so from rest it takes 40 ticks to reach full speed.
						this.speedX = Mathf.Clamp(this.speedX + this.dir * 0.05f, -2f, 2f);
						if (this.playTime % 8 == 1)
						{
							this.game.effects.AddEffect("slide", 5, this.x + this.dir * 5f, this.y, 0f, 0f, this.dir, null, "Effects", 0, 0, null, 0, 1f, 1f);
						}
						if (this.playTime % 4 == 1)
						{
							this.game.effects.AddEffect("smoke2", 4, this.x + 17 * this.dir - 4f, this.y - 23f, -(float)this.dir, 1f, 1, null, "Effects", 0, 0, null, 0, 1f, 1f);
						}
						// On entering run, unless the saw is already looping, the non-looping
						// start clip plays; the next check switches to the looping clip once it
						// ends.
						if (this.playTime == 1 && this.weaponSource.clip != this.snd.levelClips["EnemySawLoop"])
						{
							this.weaponSource.loop = false;
							this.weaponSource.clip = this.snd.levelClips["EnemySawStart"];
							this.weaponSource.Play();
						}
						if (!this.weaponSource.isPlaying && this.weaponSource.clip == this.snd.levelClips["EnemySawStart"])
						{
							this.weaponSource.loop = true;
							this.weaponSource.clip = this.snd.levelClips["EnemySawLoop"];
							this.weaponSource.Play();
						}
						// The boss turns when the player is more than 40 px behind it, or when it
						// is within 10 px of its 2796-3566 clamp. It does not turn while the
						// player is more than 15 px above it.
						if (((this.dir == 1 && (this.player.locX < this.x - 40f || this.x > 3556f)) || (this.dir == -1 && (this.player.locX > this.x + 40f || this.x < 2806f))) && this.player.locY >= this.y - 15f)
						{
							this.SetAnim("turn", false);
							this.playStatus = "turn";
							this.playTime = 0;
						}
						else if (Mathf.Abs(this.x - (this.player.locX + this.player.speedX * 10f)) < 30f && this.player.locY < this.y - 40f)
						{
							// The boss jumps when the player, projected 10 ticks ahead, is within
							// 30 px horizontally and more than 40 px above.
							this.SetAnim("jump", false);
							this.playStatus = "jump";
							this.playTime = 0;
						}
						else
						{
							// Running adds the absolute speed each tick, so at the cap of 2 it
							// takes about 300 ticks to pass 600 and rest in idle2.
							this.exhaustionMeter += Mathf.Abs(this.speedX);
							if (this.exhaustionMeter > 600f)
							{
								this.SetAnim("idle2", false);
								this.playStatus = "idle2";
								this.playTime = 0;
							}
						}
						// The blade box's bottom is 15 px above the boss's y.
						this.weaponCollider.x = this.x + this.dir * 30f - this.weaponCollider.width / 2f;
						this.weaponCollider.y = this.y - 15f - this.weaponCollider.height;
					}
				}
				// Places the chainsaw for each boss animation frame; frames not listed leave it
				// where the previous frame put it. Frame 101 flips the saw, and only frame 0 flips
				// it back.
				switch (this.animFrameNr)
				{
				case 0:
					this.chainsaw.SetPos(29f, -18f);
					this.chainsaw.SetSprite(this.frames[61]);
					this.chainsaw.SetDir(1, false);
					break;
				case 1:
					this.chainsaw.SetPos(29f, -20f);
					break;
				case 2:
					this.chainsaw.SetPos(28f, -19f);
					break;
				case 3:
					this.chainsaw.SetPos(29f, -18f);
					break;
				case 4:
					this.chainsaw.SetPos(30f, -20f);
					break;
				case 5:
					this.chainsaw.SetPos(30f, -19f);
					break;
				case 6:
					this.chainsaw.SetPos(23f, -20f);
					this.chainsaw.SetSprite(this.frames[62]);
					break;
				case 97:
					this.chainsaw.SetPos(23f, -19f);
					break;
				case 98:
					this.chainsaw.SetPos(23f, -18f);
					break;
				case 99:
					this.chainsaw.SetPos(23f, -17f);
					break;
				case 100:
					this.chainsaw.SetPos(19f, -28f);
					this.chainsaw.SetSprite(this.frames[62]);
					break;
				case 101:
					this.chainsaw.SetPos(-28f, -33f);
					this.chainsaw.SetSprite(this.frames[63]);
					this.chainsaw.SetDir(-1, false);
					break;
				case 102:
					this.chainsaw.SetPos(22f, -12f);
					this.chainsaw.SetSprite(this.frames[61]);
					break;
				case 103:
					this.chainsaw.SetPos(22f, -11f);
					this.chainsaw.SetSprite(this.frames[61]);
					break;
				case 104:
					this.chainsaw.SetPos(23f, -23f);
					this.chainsaw.SetSprite(this.frames[62]);
					break;
				case 105:
					this.chainsaw.SetPos(16f, -37f);
					this.chainsaw.SetSprite(this.frames[63]);
					break;
				case 106:
					this.chainsaw.SetPos(-6f, -54f);
					this.chainsaw.SetSprite(this.frames[64]);
					break;
				}
				this.SetPos(Mathf.Clamp(this.x + this.speedX, 2796f, 3566f), 256 + this.yOffset);
				// The blade hurts players in every state except idle2. In idle2 it also blinks
				// more slowly: 6 ticks on and 6 off instead of 2 and 2.
				if (this.playStatus != "idle2")
				{
					this.game.CheckRectHurtPlayers(this.weaponCollider, this.dir, 2f, -2f, 20, 2, false, false, false, 3);
					this.chainsaw.SetVisible(this.time / 2 % 2 == 0);
				}
				else
				{
					this.chainsaw.SetVisible(this.time / 6 % 2 == 0);
				}
			}
			if (this.weaponSource.isPlaying)
			{
				this.weaponSource.panStereo = (this.x - this.game.GetPlayerCenterX()) / 250f;
			}
			break;
		}
		this.CheckShot();
		this.UpdateAnim();
		this.enemyHealthbar.BossFrameEvent();
	}

	/// <summary>
	/// Shows frame inFrame of the vortex container sprite. Frame 6 also switches on the cannon,
	/// bars and cork, and nothing else in this class switches them on.
	/// </summary>
	public void SetVortexFrame(int inFrame)
	{
		this.container.SetSprite(this.cannonFrames[inFrame]);
		if (inFrame == 6)
		{
			this.cannon.SetActive(true);
			this.metalBars.SetActive(true);
			this.metalCork.SetActive(true);
		}
	}

	/// <summary>
	/// Restarts the cannon cycle: UpdateAnim counts cannonTime from here, and state fire runs the
	/// 360-tick shot sequence.
	/// </summary>
	public void SetCannonState(string state)
	{
		this.cannonState = state;
		this.cannonTime = 0;
	}

	/// <summary>
	/// In stage 0 any player moved past x 3390 is moved back to 3390; in stage 1 the limit is 3518,
	/// and stage 2 has none. Only inPlayer is moved, because the changed inX is a value parameter
	/// and does not reach the caller.
	/// </summary>
	public override void CheckMoveObject(float inTempX, float inTempY, float inX, float inY, Player inPlayer)
	{
		if (this.stage == 0)
		{
			if (inX > 3390f)
			{
				inX = 3390f;
				inPlayer.MovePlayer(inX, inY, 0f, 0f, null);
			}
		}
		else if (this.stage == 1 && inX > 3518f)
		{
			inX = 3518f;
			inPlayer.MovePlayer(inX, inY, 0f, 0f, null);
		}
	}

	/// <summary>
	/// The engine loop starts only if none is running, so repeated calls share one source.
	/// </summary>
	public void StartEngineSound()
	{
		if (this.engineSource == null)
		{
			this.engineSource = this.snd.StartEnemyLoop("Effects/Effects/RingoEngines", 0.6f, "level", 0f, null);
		}
	}

	/// <summary>
	/// Volume and pan follow the distance from x 3600 to the camera centre, computed as (camX +
	/// screenWidth / 2) / myRes. Example: a camera centre at 3350 gives 250, so the pan is 1.
	/// </summary>
	public void DoEngineSound()
	{
		if (this.engineSource != null)
		{
			float engineDistance = 3600f - (this.game.camX + this.gfx.screenWidth / 2f) / this.myRes;
			this.engineSource.volume = this.snd.GetDistanceVolume(engineDistance, 500f, 1f, 0f);
			this.engineSource.panStereo = engineDistance / 250f;
		}
	}

	/// <summary>
	/// Returns the engine loop and clears the field, so a second call does nothing.
	/// </summary>
	private void StopEngineSound()
	{
		if (this.engineSource != null)
		{
			this.snd.ReturnEnemyLoop(this.engineSource, true);
			this.engineSource = null;
		}
	}

	/// <summary>
	/// Releases what the constructor acquired: audio sources go back to the sound system, missiles
	/// and sprite parts are killed, and fields are nulled. Each release checks for null first
	/// because the stage changes and DoDying may already have cleared some of them.
	/// </summary>
	public override void Kill()
	{
		base.Kill();
		this.StopEngineSound();
		this.game.RemoveMoveObject(this);
		this.ringoSystem = null;
		if (this.missiles != null)
		{
			for (int i = 0; i < this.missiles.Length; i++)
			{
				this.missiles[i].Kill();
			}
			this.missiles = null;
		}
		if (this.carSource != null)
		{
			// Loops over the three car sources; any source already returned when its car broke up
			// is null and skipped.
			for (int j = 0; j < 3; j++)
			{
				if (this.carSource[j] != null)
				{
					this.snd.ReturnEnemyLoop(this.carSource[j], true);
				}
			}
			this.carSource = null;
		}
		if (this.weaponSource != null)
		{
			this.snd.ReturnEnemyLoop(this.weaponSource, true);
			this.weaponSource = null;
		}
		if (this.container != null)
		{
			this.container.Kill();
			this.container = null;
		}
		this.cannonFrames = null;
		if (this.cannon != null)
		{
			this.cannon.Kill();
			this.cannon = null;
		}
		if (this.metalBars != null)
		{
			this.metalBars.Kill();
			this.metalBars = null;
		}
		if (this.metalCork != null)
		{
			this.metalCork.Kill();
			this.metalCork = null;
		}
		if (this.chainsaw != null)
		{
			this.chainsaw.Kill();
			this.chainsaw = null;
		}
		if (this.laser != null)
		{
			for (int k = 0; k < this.laser.Length; k++)
			{
				this.laser[k].Kill();
			}
			this.laser = null;
		}
		if (this.bulletHoles != null)
		{
			for (int l = 0; l < this.bulletHoles.Length; l++)
			{
				this.bulletHoles[l].Kill();
			}
			this.bulletHoles = null;
		}
		this.carFrames = null;
		if (this.car != null)
		{
			for (int m = 0; m < this.car.Length; m++)
			{
				this.car[m].Kill();
			}
			this.car = null;
		}
		this.carEaseY = null;
		if (this.cabin != null)
		{
			this.cabin.Kill();
			this.cabin = null;
		}
		if (this.jeff != null)
		{
			this.jeff.Kill();
			this.jeff = null;
		}
		if (this.exhaust1 != null)
		{
			this.exhaust1.Kill();
			this.exhaust1 = null;
		}
		if (this.exhaust2 != null)
		{
			this.exhaust2.Kill();
			this.exhaust2 = null;
		}
	}

	/// <summary>
	/// Runs after the base animation update. cannonTime counts up on every call. In stage 0 it
	/// drives either the 360-tick fire sequence or Jeff's 25-tick idle loop, and in every stage the
	/// exhaust pipes jiggle.
	/// </summary>
	public override void UpdateAnim()
	{
		base.UpdateAnim();
		this.cannonTime++;
		if (this.stage == 0)
		{
			if (this.cannonState == "fire")
			{
				// The cannon moves 1 px every other tick: back down toward y -19 during the first
				// 90 ticks, then up to -39 only when cannonHeightIndex is even. The index rises by
				// one per cycle, so shots alternate between the raised and the lowered height.
				if (this.cannonTime < 90 && this.cannon.y < -19f && this.time % 2 == 0)
				{
					this.cannon.SetPosY(this.cannon.y + 1f);
				}
				if (this.cannonTime > 90 && this.cannon.y > -39f && this.cannonHeightIndex % 2 == 0 && this.time % 2 == 0)
				{
					this.cannon.SetPosY(this.cannon.y - 1f);
				}
				// The hit box follows the cannon height. Example: at y -19 the last two values are
				// 34 and 10, and at -39 they are 54 and -10.
				base.SetHitSize(120, -70, 44 - (int)(this.cannon.y + 29f), (int)(this.cannon.y + 29f), true);
				switch (this.cannonTime)
				{
				// Jeff's reload steps through frames 45-57 with matching emoticon offsets, and the
				// reload sound plays at 69.
				case 1:
					this.jeff.SetSprite(this.frames[45]);
					this.jeffEmoticon.SetPos(-4f, -31f);
					break;
				case 9:
					this.jeff.SetSprite(this.frames[46]);
					this.jeffEmoticon.SetPos(-6f, -24f);
					break;
				case 17:
					this.jeff.SetSprite(this.frames[47]);
					this.jeffEmoticon.SetPos(-6f, -21f);
					break;
				case 25:
					this.jeff.SetSprite(this.frames[48]);
					this.jeffEmoticon.SetPos(-6f, -20f);
					break;
				case 41:
					this.jeff.SetSprite(this.frames[49]);
					this.jeffEmoticon.SetPos(-7f, -24f);
					break;
				case 49:
					this.jeff.SetSprite(this.frames[50]);
					this.jeffEmoticon.SetPos(-11f, -33f);
					break;
				case 57:
					this.jeff.SetSprite(this.frames[51]);
					this.jeffEmoticon.SetPos(-14f, -33f);
					break;
				case 69:
					this.jeff.SetSprite(this.frames[52]);
					this.jeffEmoticon.SetPos(-13f, -32f);
					this.snd.PlayLevelGameSound("VortexReload", this.x - this.game.GetPlayerCenterX(), 1f);
					break;
				case 77:
					this.jeff.SetSprite(this.frames[53]);
					this.jeffEmoticon.SetPos(-17f, -32f);
					break;
				case 90:
					this.jeff.SetSprite(this.frames[54]);
					this.jeffEmoticon.SetPos(-11f, -30f);
					break;
				case 98:
					this.jeff.SetSprite(this.frames[55]);
					break;
				case 106:
					this.jeff.SetSprite(this.frames[56]);
					break;
				case 116:
					this.jeff.SetSprite(this.frames[57]);
					break;
				// At 209 the vortex sound starts and every segment is shown; laserFrameOffset
				// rises at 232 and 265 to step the charge visuals.
				case 209:
					this.weaponSource.Play();
					for (int i = 0; i < this.laser.Length; i++)
					{
						this.laserFrameOffset = 0;
						this.laser[i].SetActive(true);
					}
					break;
				case 232:
					this.laserFrameOffset = 1;
					break;
				case 265:
					this.laserFrameOffset = 2;
					break;
				case 285:
					// At 285 the beam collapses into segment 0, stretched to 500 times its width
					// with sprite 94, and the other segments are hidden. From 311 it shows sprite
					// 95, and at 339 it is hidden and its scale reset.
					this.cannon.SetSprite(this.frames[7]);
					for (int j = 1; j < this.laser.Length; j++)
					{
						this.laser[j].SetActive(false);
					}
					this.laser[0].SetSprite(this.frames[94]);
					this.laser[0].SetScaleX(500f);
					this.laser[0].SetPosX((int)(this.container.x + this.cannon.x) - 40);
					break;
				case 309:
					this.cannon.SetSprite(this.frames[8]);
					this.laser[0].SetSprite(null);
					break;
				case 311:
					this.cannon.SetSprite(this.frames[83]);
					this.jeff.SetSprite(this.frames[58]);
					this.laser[0].SetSprite(this.frames[95]);
					this.laser[0].SetPosX((int)(this.container.x + this.cannon.x) - 38);
					break;
				case 332:
					this.jeff.SetSprite(this.frames[57]);
					break;
				case 338:
					this.jeff.SetSprite(this.frames[56]);
					break;
				case 339:
					this.cannon.SetSprite(this.frames[84]);
					this.laser[0].SetActive(false);
					this.laser[0].SetScaleX(1f);
					break;
				case 345:
					this.jeff.SetSprite(this.frames[55]);
					break;
				case 351:
					this.cannon.SetSprite(this.frames[8]);
					break;
				case 353:
					this.jeff.SetSprite(this.frames[45]);
					this.jeffEmoticon.SetPos(-4f, -31f);
					break;
				case 360:
					// The cycle ends at 360: the cannon goes idle and the height index advances
					// for the next shot.
					this.cannonState = "idle";
					this.cannonTime = 0;
					this.cannonHeightIndex++;
					break;
				}
				// The segments follow the cannon's height every tick, at container plus cannon y,
				// minus 20.
				for (int k = 0; k < this.laser.Length; k++)
				{
					this.laser[k].SetPosY((int)(this.container.y + this.cannon.y) - 20);
				}
				// During the charge, every third tick from 209 to 284 shakes the camera, gives
				// each segment a random sprite from the current set of three and steps the cannon
				// through sprites 79-82. Example: at 236 the offset is 1, so segments pick from
				// 88-90, and the cannon shows 79 + 9 % 4 = 80.
				if (this.cannonTime >= 209 && this.cannonTime < 285 && (this.cannonTime - 209) % 3 == 0)
				{
					this.game.BounceCam(0f, -2f + this.game.GetRandomNumber() * 4f);
					for (int l = 0; l < this.laser.Length; l++)
					{
						this.laser[l].SetSprite(this.frames[85 + this.laserFrameOffset * 3 + UnityEngine.Random.Range(0, 3)]);
					}
					this.cannon.SetSprite(this.frames[79 + (this.cannonTime - 209) / 3 % 4]);
				}
				else if (this.cannonTime > 310 && this.cannonTime < 338)
				{
					// The beam hurts only from 311 to 337. The 1000 by 19 box ends at segment 0's
					// x and spans from the segment's y - 9 to y + 10. Each present player with
					// noHurt at 0 and health left is hit and gets the Bzz effect.
					this.game.BounceCam(0f, -10f + this.game.GetRandomNumber() * 20f);
					this.weaponCollider.x = this.laser[0].x - this.weaponCollider.width;
					this.weaponCollider.y = this.laser[0].y - this.weaponCollider.height + 10f;
					if (this.game.playerOnA && this.game.player.noHurt == 0 && this.game.player.health > 0 && this.game.CheckRectCollidePlayer(this.game.player, this.weaponCollider))
					{
						this.game.player.SetHit(-1, 2f, -4f, 40, false, 3, false);
						this.game.player.ApplyEffectBzz(30, 0);
					}
					if (this.game.playerOnB && this.game.playerB.noHurt == 0 && this.game.playerB.health > 0 && this.game.CheckRectCollidePlayer(this.game.playerB, this.weaponCollider))
					{
						this.game.playerB.SetHit(-1, 2f, -4f, 40, false, 3, false);
						this.game.playerB.ApplyEffectBzz(30, 0);
					}
				}
			}
			else
			{
				// The idle loop shows Jeff frames 41-43 for 8 ticks each, then frame 44 at tick
				// 25, where cannonTime resets so the loop repeats.
				switch (this.cannonTime)
				{
				case 1:
					this.jeff.SetSprite(this.frames[41]);
					this.jeffEmoticon.SetPos(0f, -34f);
					break;
				case 9:
					this.jeff.SetSprite(this.frames[42]);
					this.jeffEmoticon.SetPos(0f, -33f);
					break;
				case 17:
					this.jeff.SetSprite(this.frames[43]);
					this.jeffEmoticon.SetPos(0f, -32f);
					break;
				case 25:
					this.jeff.SetSprite(this.frames[44]);
					this.jeffEmoticon.SetPos(0f, -34f);
					this.cannonTime = 0;
					break;
				}
			}
		}
		// The two exhaust pipes bob 1 px in opposite phase every 2 ticks, in every stage.
		this.exhaustTime++;
		if (this.exhaustTime / 2 % 2 == 0)
		{
			this.exhaust1.SetPos((int)this.x - 24, (int)this.y - 43);
			this.exhaust2.SetPos((int)this.x - 45, (int)this.y - 42);
			return;
		}
		this.exhaust1.SetPos((int)this.x - 24, (int)this.y - 42);
		this.exhaust2.SetPos((int)this.x - 45, (int)this.y - 43);
	}

	/// <summary>
	/// Hurt comments play only in stage 2; stages 0 and 1 stay silent when hit.
	/// </summary>
	protected override void CommentHurt(string inVer, int inVal)
	{
		if (this.stage != 2)
		{
			return;
		}
		base.CommentHurt(inVer, inVal);
	}

	/// <summary>
	/// While paused, the camera comes straight from the two easings, without the bounce easings.
	/// Otherwise camToPart switches with hysteresis. It turns on when the furthest player is within
	/// 300 px. It turns off in stage 2 or when the closest player is more than 400 px away.
	/// </summary>
	public void DoMoveCam()
	{
		if (this.paused)
		{
			this.game.camX = this.camEaseX.FrameEvent();
			this.game.camY = this.camEaseY.FrameEvent();
			return;
		}
		if (this.camToPart == 0 && Mathf.Abs(this.game.GetFurthestPlayer(this.x, this.y).locX - this.x) < 300f)
		{
			this.camToPart = 1;
		}
		else if (this.camToPart == 1 && (this.stage == 2 || Mathf.Abs(this.game.GetClosestPlayer(this.x, this.y, true).locX - this.x) > 400f))
		{
			this.camToPart = 0;
		}
		// camPart moves 0.01 per tick toward camToPart, so a full switch takes 100 ticks;
		// GetCamPos passes 0.8 * camPart to GetCamValues.
		if (this.camToPart == 0 && this.camPart > 0f)
		{
			this.camPart -= 0.01f;
		}
		if (this.camToPart == 1 && this.camPart < 1f)
		{
			this.camPart += 0.01f;
		}
		this.camPos = this.GetCamPos(false);
		// The bounce easings are added on top of the smoothed position, which keeps BounceCam
		// shakes visible while this object drives the camera.
		this.game.camX = this.camPos.x + this.game.camBoingX.FrameEvent();
		this.game.camY = this.camPos.y + this.game.camBoingY.FrameEvent();
	}

	/// <summary>
	/// Returns the stored camera position without recalculating it. A call with no arguments binds
	/// to this overload, because C# prefers a candidate that needs no default parameter values; the
	/// recalculating version needs an explicit bool.
	/// </summary>
	public Vector2 GetCamPos()
	{
		return this.camPos;
	}

	public void SetCamPos(Vector2 setPos)
	{
		this.camPos = setPos;
	}

	/// <summary>
	/// Follows the boss with two layers of smoothing. lastX is eased toward x, GetCamValues turns
	/// it into a target stored in camPos, and smoothCamX and smoothCamY ease toward that target and
	/// are returned.
	/// </summary>
	protected override Vector2 GetCamPos(bool inInstant = false)
	{
		this.lastX = this.game.LimitSmoothTo(3 * this.myRes, this.lastX, this.x, 20f, 0.2f);
		this.camPos = this.game.GetCamValues(0, this.lastX, 500f, false, 0.8f * this.camPart, 0f);
		this.smoothCamX = this.game.SmoothTo(this.smoothCamX, this.camPos.x, 8f, 0.2f);
		this.smoothCamY = this.game.SmoothTo(this.smoothCamY, this.camPos.y, 8f, 0.2f);
		this.smoothCamPos.x = this.smoothCamX;
		this.smoothCamPos.y = this.smoothCamY;
		// With inInstant, lastX and both smoothed values jump straight to the target, so the next
		// normal call continues from there without lag.
		if (inInstant)
		{
			this.lastX = this.x;
			this.camPos = this.game.GetCamValues(0, this.lastX, 500f, false, 0.8f * this.camPart, 0f);
			this.smoothCamX = this.camPos.x;
			this.smoothCamY = this.camPos.y;
			this.smoothCamPos = this.camPos;
		}
		return this.smoothCamPos;
	}

	/// <summary>
	/// Launches a wheel in slot 3 + carIndex % 3. The rise takes 56 or 73 ticks, picked by the
	/// parity of carIndex (170 / 3 or 220 / 3 with integer division). carIndex is left unchanged,
	/// so the wheel shares its slot number mod 3 and its rise time with the next StartCar. Nothing
	/// happens while paused.
	/// </summary>
	private void StartWheel()
	{
		if (this.paused)
		{
			return;
		}
		int jumpTime;
		if (this.carIndex % 2 == 0)
		{
			jumpTime = 170;
		}
		else
		{
			jumpTime = 220;
		}
		int slot = this.car.Length / 2 + this.carIndex % (this.car.Length / 2);
		this.car[slot].SetActive(true);
		this.carJumpIndex[slot] = 0;
		// Objects enter off to the right, at x 3672 in stage 0 and 3800 in later stages, on the
		// road at y 262.
		this.car[slot].SetPos((this.stage != 0) ? 3800 : 3672, 262f);
		this.carEaseY[slot].Start(0f, -110f, jumpTime / 3, false, false, true);
	}

	/// <summary>
	/// Launches a car in slot carIndex % 3, restarting that slot even if it is still in flight. It
	/// shakes the camera, picks one of three sprite sets, resets the car's own time and jump index,
	/// and starts the first rise to -110. It plays the swoosh from the slot's audio source, taking
	/// one if the slot has none, and advances carIndex. Example: carIndex 4 uses slot 1 and a
	/// 56-tick rise.
	/// </summary>
	private void StartCar()
	{
		if (this.paused)
		{
			return;
		}
		int jumpTime;
		if (this.carIndex % 2 == 0)
		{
			jumpTime = 170;
		}
		else
		{
			jumpTime = 220;
		}
		this.game.BounceCam(10f, 10f);
		int slot = this.carIndex % (this.car.Length / 2);
		this.car[slot].SetActive(true);
		this.carSprite[slot] = UnityEngine.Random.Range(0, 3);
		this.carJumpIndex[slot] = 0;
		this.car[slot].time = 0;
		this.car[slot].SetPos((this.stage != 0) ? 3800 : 3672, 262f);
		this.carEaseY[slot].Start(0f, -110f, jumpTime / 3, false, false, true);
		if (this.carSource[slot] == null)
		{
			this.carSource[slot] = this.snd.GetEnemyAudioSource();
			this.carSource[slot].clip = this.snd.levelClips["RingoCarSwoosh"];
		}
		this.carSource[slot].Play();
		this.carIndex++;
	}

	/// <summary>
	/// On the first dying tick the engine loop and weapon source are released and the chainsaw is
	/// hidden; the weaponSource null check makes this run only once.
	/// </summary>
	protected override void DoDying()
	{
		this.time++;
		if (this.time == 1 && this.weaponSource != null)
		{
			this.StopEngineSound();
			this.snd.ReturnEnemyLoop(this.weaponSource, true);
			this.weaponSource = null;
			this.chainsaw.SetActive(false);
		}
		base.DoDying();
	}

	/// <summary>
	/// Stage 2 uses the base reaction. In stages 0 and 1 every hit plays a metal clang and a
	/// ricochet at inHurtArray[2], [3], with [1] passed along. In stage 1 a hit may also leave a
	/// bullet hole from the pool.
	/// </summary>
	protected override void ReactToShot(int[] inHurtArray)
	{
		if (this.stage == 2)
		{
			base.ReactToShot(inHurtArray);
			return;
		}
		if (this.stage == 1 && this.bulletHoleIndex < this.bulletHoles.Length)
		{
			// The hole is jittered by -5 to 8 px in x and -2 to 2 px in y, since Range excludes
			// its upper bound.
			int holeX = inHurtArray[2] + UnityEngine.Random.Range(-5, 9);
			int holeY = inHurtArray[3] + UnityEngine.Random.Range(-2, 3);
			bool isNewSpot = true;
			for (int i = 0; i < this.bulletHoleIndex; i++)
			{
				// Duplicates are judged by the sum x + y alone, so any hole on the same diagonal
				// counts. Example: an existing hole at 3400, 205 blocks a new one at 3402, 203,
				// because both sums are 3605.
				if (Mathf.Abs(holeX + holeY - (this.bulletHoles[i].x + this.bulletHoles[i].y)) < 1f)
				{
					isNewSpot = false;
					break;
				}
			}
			// Holes are kept at y 198 or more and x 3530 or less, and out of the box x 3512-3520,
			// y 210-218. Once all 40 are used, no more appear.
			if (isNewSpot && holeY >= 198 && holeX <= 3530 && (holeX <= 3511 || holeX >= 3521 || holeY <= 209 || holeY >= 219))
			{
				this.bulletHoles[this.bulletHoleIndex].SetPos(holeX, holeY);
				this.bulletHoles[this.bulletHoleIndex].SetActive(true);
				this.bulletHoleIndex++;
			}
		}
		this.snd.PlayHitMetal(this.x - this.game.GetPlayerCenterX());
		this.game.effects.AddRichochet(inHurtArray[2], inHurtArray[3], inHurtArray[1]);
	}

	/// <summary>
	/// Base hurt handling runs first with direction 0, whatever inDir is. In stage 1, once the
	/// health bar reports armour off, the cabin is destroyed and stage 2 begins paused. SetMoveOK
	/// is switched off, black bars fade in, and the camera eases over 120 ticks to centre on the
	/// boss. The boss moves to x - 4, y + 22.
	/// </summary>
	protected override bool DoGetHurt(string inVer, int inVal = 0, int inDir = 0)
	{
		bool result = base.DoGetHurt(inVer, inVal, 0);
		if (this.stage == 1 && !this.enemyHealthbar.armorOn)
		{
			this.game.SetMoveOK(false, true);
			this.main.GetBlackbars().FadeIn(null, 30);
			this.camPos = this.game.GetCamValues(1, 0f, 0f, false, 1f, -1f);
			this.camEaseX.Start(this.game.camX, (int)(this.x * this.myRes - this.gfx.screenWidth / 2), 120, false, false, false);
			this.camEaseY.Start(this.game.camY, (int)(this.y - this.game.camHeight / 2), 120, false, false, false);
			this.enemyHealthbar.SetBossBarTop(true);
			this.bountyName.SetBossPos(true);
			this.paused = true;
			this.stage++;
			base.SetEmoticonVars(-4f, -50f, 200);
			this.SetAnim("intro", false);
			this.SetPos(this.x - 4f, this.y + 22f);
			base.SetHitSize(24, 24, 46, 0, true);
			// Health is reset to about a fifth of startHealth for the chainsaw fight, whatever the
			// hit left.
			this.health = (int)(this.startHealth * 0.19999999f);
			this.game.flyingObjects.StartLargeDebris(new Sprite[]
			{
				this.frames[59]
			}, this.exhaust1.x, this.exhaust1.y, -3f, -3f, 1, 0, 8, 0, 0f).SetLayer("Walls");
			this.game.flyingObjects.StartLargeDebris(new Sprite[]
			{
				this.frames[60]
			}, this.exhaust2.x, this.exhaust2.y, -4f, -2f, 1, 0, 8, 0, 0f);
			this.game.flyingObjects.StartLargeDebris(new Sprite[]
			{
				this.frames[75]
			}, this.x, this.y, -3f, -1f, 1, 0, 8, 0, 0f).SetLayer("Walls");
			this.game.flyingObjects.StartLargeDebris(new Sprite[]
			{
				this.frames[76]
			}, this.x, this.y - 10f, -3f, -4f, 1, 0, 8, 0, 0f).SetLayer("Walls");
			this.game.StartBigExplosion(this.x, this.y, 1, 0f, 0f, "Effects", true, 0, 0, 1f, true);
			for (int i = 0; i < this.bulletHoles.Length; i++)
			{
				this.bulletHoles[i].SetActive(false);
			}
			this.cabin.SetActive(false);
			this.exhaust1.SetActive(false);
			this.exhaust2.SetActive(false);
		}
		return result;
	}

	/// <summary>
	/// Overrides the base checkpoint handling with no action.
	/// </summary>
	public override void StartFromCheckpoint()
	{
	}

	private RingoSystem ringoSystem;

	private SpriteObject container;

	private SpriteObject cannon;

	private SpriteObject cabin;

	private SpriteObject jeff;

	private SpriteObject exhaust1;

	private SpriteObject exhaust2;

	private SpriteObject metalBars;

	private SpriteObject metalCork;

	private SpriteObject chainsaw;

	private Emoticon jeffEmoticon;

	private SpriteObject[] laser;

	private SpriteObject[] bulletHoles;

	/// <summary>
	/// Next free slot in bulletHoles. It only grows, so holes stay until DoGetHurt hides them all
	/// at the start of stage 2.
	/// </summary>
	private int bulletHoleIndex;

	/// <summary>
	/// Holds 0, 1 or 2 and picks which set of three laser sprites the charge uses: 85-87, 88-90 or
	/// 91-93.
	/// </summary>
	private int laserFrameOffset;

	private const float armourPercentage = 0.8f;

	/// <summary>
	/// Tick counter for the stage 2 intro and for each playStatus state; it resets to 0 on every
	/// state change.
	/// </summary>
	private int playTime;

	/// <summary>
	/// Ticks left before the vortex-destroyed line; while it is above 0, artillery and road-rage
	/// lines are held back.
	/// </summary>
	private int vortexDestroyedReactionTimer;

	/// <summary>
	/// Ticks since SetCannonState or since the idle loop last wrapped; UpdateAnim increments it on
	/// each call.
	/// </summary>
	private int cannonTime;

	/// <summary>
	/// The value fire runs the laser sequence in UpdateAnim; any other value runs Jeff's idle loop.
	/// </summary>
	private string cannonState = "idle";

	/// <summary>
	/// Counts finished cannon cycles; its parity picks the raised or lowered firing height.
	/// </summary>
	private int cannonHeightIndex;

	/// <summary>
	/// 0 while the vortex cannon stands, 1 after it breaks until the cabin is destroyed, and 2 for
	/// the chainsaw fight. It only increases.
	/// </summary>
	private int stage;

	private Rect weaponCollider;

	private Sprite[] cannonFrames;

	private const int stage0SegmentTime = 800;

	private const int stage1SegmentTime = 920;

	private const int stage2SegmentTime = 920;

	private const int laserTime2 = 1600;

	private Sprite[][] carFrames;

	private Rect carCollider;

	private Easing[] carEaseY;

	private SpriteObject[] car;

	private int[] carJumpIndex = new int[6];

	/// <summary>
	/// Which of the three carFrames sets each car slot uses.
	/// </summary>
	private int[] carSprite = new int[6];

	private int missileFireIndex;

	private int missileIndex;

	/// <summary>
	/// Starts above 700, so the first play tick resets it to -60 and begins the first barrage
	/// cycle.
	/// </summary>
	private int missileTime = 900;

	private Material material;

	private Missile[] missiles;

	private TargetMarker marker;

	private int exhaustTime;

	private const int carSpawnTime1 = 530;

	private const int carSpawnTime2 = 800;

	private const int carSpawnTime3 = 205;

	private const int carSpeed = 3;

	private AudioSource[] carSource;

	private AudioSource weaponSource;

	private AudioSource engineSource;

	/// <summary>
	/// Counts cars started. Its value mod 3 picks the slot, and its parity picks the rise time, for
	/// both cars and wheels.
	/// </summary>
	private int carIndex;

	/// <summary>
	/// Starts at 0, unlike the other voice indexes, so the first Fire pass is silent.
	/// </summary>
	private int fireIndex;

	private int lastLineIndex = 1;

	private bool playedHint;

	private int hintTimer;

	private int roadRageIndex = 1;

	private int reloadIndex = 1;

	private int attackIndex = 1;

	private int artilleryIndex = 1;

	/// <summary>
	/// Grows with running speed and by 300 per jump. Above 600 the boss rests in idle2, which sets
	/// it back to 0.
	/// </summary>
	private float exhaustionMeter;

	/// <summary>
	/// True during the stage 2 intro, from DoGetHurt until playTime 466. It blocks car and wheel
	/// starts, car hurt checks and normal camera following.
	/// </summary>
	private bool paused;

	/// <summary>
	/// How far the camera leans toward the boss, from 0 to 1.
	/// </summary>
	private float camPart = 1f;

	/// <summary>
	/// Target for camPart, 0 or 1, set by DoMoveCam's distance checks.
	/// </summary>
	private int camToPart = 1;

	/// <summary>
	/// Eased boss x that GetCamPos feeds to GetCamValues.
	/// </summary>
	private float lastX;

	private float smoothCamX;

	private float smoothCamY;

	private Easing camEaseX;

	private Easing camEaseY;
}
