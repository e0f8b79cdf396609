/*
 * Runs the snake phase of a boss fight: one head sprite and 80 ball-shaped body sprites slither
 * across three horizontal lanes, entering at one side, moving to a new lane part way across and
 * leaving at the other side. DoFrameEvent steps a status machine (waitEnter, run, fadeoutsnake),
 * and while running a second runStatus machine (in, change, out, effect) moves the head, which
 * every body segment trails with a lag and a curl wave. StartSnakeSound must run before
 * StartSnake, because the crawl loop reuses the audio source it fetches. Hits from bullets, melee,
 * bombs, lasers, flames and throwables are tested against the parts and passed to the owning
 * EnemyCyra, which also supplies frames, player, middleX and health. After five entries, or once
 * Cyra's health is below 30%, the snake leaves, calls cyra.StartSnake2 and kills itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnemyCyraSnake : Hurtable {

	private SpriteObject head;

	/// <summary>
	/// Body sprites indexed from the head backwards; index 0 trails the head and index 79 is the
	/// tail end.
	/// </summary>
	private SpriteObject[] body;

	/// <summary>
	/// Matches the literal 80 used by every body loop and array size in this class.
	/// </summary>
	private const int tailLength = 80;

	private Sprite[] frames;

	private EnemyCyra cyra;

	private string status;

	/// <summary>
	/// Frame counter for the outer status; reset to 0 whenever the status changes.
	/// </summary>
	private int time;

	/// <summary>
	/// Head speed remembered per direction, so body segments still easing into a lane use the speed
	/// of the pass they belong to.
	/// </summary>
	private float speedRight;

	private float speedLeft;

	private Easing easeY;

	private const float maxSpeed = 3f;

	/// <summary>
	/// Index into levelYarray of the lane the head is heading for; entities sit at the lane value
	/// minus 24.
	/// </summary>
	private int levelNr;

	/// <summary>
	/// Lane chosen at the last entry; a segment that flips direction snaps its y to this lane
	/// before following the head.
	/// </summary>
	private int levelInNr;

	/// <summary>
	/// Y values of the three lanes, indexed by levelNr and levelInNr.
	/// </summary>
	private int[] levelYarray = new int[] { 208, 272, 336 };

	private EnemyCyraSnake.Tail[] bodyVal;

	/// <summary>
	/// Phase of the curl wave; StartHead resets it to 10 and DoRun adds one per frame.
	/// </summary>
	private int curlTime;

	/// <summary>
	/// Same values as the literals 3070 and 2905 that DoRun and MoveBody use as lane-change lines
	/// for leftward and rightward travel.
	/// </summary>
	private const float changeXleft = 3070f;

	private const float changeXright = 2905f;

	private int hitInt;

	/// <summary>
	/// Counts head entries; each StartHead adds one, and five or more lets the snake leave for
	/// good.
	/// </summary>
	private int moves;

	/// <summary>
	/// Vertical distance the head moved this frame during a lane change; MoveHead subtracts 1.3
	/// times it from the horizontal step.
	/// </summary>
	private float moveY;

	/// <summary>
	/// Order of tail rotation frame numbers used by GetRotateFrame to step one neighbour at a time.
	/// </summary>
	private List<int> framePos = new List<int>
	{
		3,
		2,
		1,
		0,
		4,
		5,
		6
	};

	/// <summary>
	/// Sprite indices into frames for body balls, one per size version 0 to 10; ballWidths holds
	/// the matching pixel widths.
	/// </summary>
	private int[] ballFrames = new int[]
	{
		129,
		135,
		136,
		137,
		138,
		119,
		120,
		121,
		122,
		123,
		124
	};

	private int[] ballWidths = new int[]
	{
		38,
		36,
		34,
		32,
		30,
		28,
		26,
		24,
		22,
		18,
		16
	};

	private int[][] tailFrames;

	private int rumbleTime;

	public Boing camShake;

	private Sprite[] inEffectFrames;

	private AudioSource audiosource;

	private float loopVol;

	private string loopStatus;

	/// <summary>
	/// Counts how often the lane choice repeated the current lane; CheckMoveLevel allows at most
	/// two stays in a row near the player.
	/// </summary>
	private int samelevel;

	private int commentNr;

	private int commentTime;

	/// <summary>
	/// Shuffled numbers 1 to 4 that pick the voice clip for each of up to four comments.
	/// </summary>
	private int[] commentArray;

	/// <summary>
	/// Sub-state inside run: in (straight crawl), change (easing to a new lane), out (leaving),
	/// effect (waiting to re-enter).
	/// </summary>
	private string runStatus = "start";

	/// <summary>
	/// Builds all sprites hidden and in the wait status; nothing moves until StartSnake switches to
	/// waitEnter.
	/// </summary>
	public EnemyCyraSnake(Main inMain, EnemyCyra inCyra) {
		this.SetGeneralVars(inMain, 0, 0);
		this.SetHitSize(26, 26, 26, 26, true);
		this.isHostile = true;
		this.cyra = inCyra;
		this.frames = this.cyra.frames;
		this.tailFrames = new int[2][];
		this.tailFrames[0] = new int[] { 116, 117, 118, 125, 126, 127, 128 };
		this.tailFrames[1] = new int[] { 132, 133, 134, 135, 136, 137, 138 };
		this.head = new SpriteObject(this.main, "snakehead", null, 0, 0, null, "Enemies2", 300, 1f, 1f, false);
		this.body = new SpriteObject[80];
		for (int i = 0; i < 80; i++) {
			// Sort order 200 - i draws each segment over the ones behind it, and the head at 300
			// over all of them.
			this.body[i] = new SpriteObject(this.main, "snakebody", null, 0, 0, null, "Enemies2", 200 - i, 1f, 1f, false);
			this.body[i].version = 0;
			// Segments 0 to 14 use the largest ball; from there the version rises by one every six
			// segments, e.g. i 20 gives (20-14)/6 = 1 and i 79 gives 65/6 = 10, the last valid
			// index of ballFrames and ballWidths.
			if (i > 14) {
				this.body[i].version = (i - 14) / 6;
			}
			this.body[i].SetSprite(this.BallFrame(this.body[i].version));
			this.body[i].width = this.ballWidths[this.body[i].version];
		}
		this.bodyVal = new EnemyCyraSnake.Tail[80];
		for (int j = 0; j < 80; j++) {
			EnemyCyraSnake.Tail tail = default(EnemyCyraSnake.Tail);
			tail.easeY = new Easing(0f);
			tail.x = 0f;
			tail.y = 0f;
			tail.hitInt = 0;
			// Spacing between segments is a third of the ball width, e.g. 38 / 3 = 12.67 pixels
			// for the largest ball.
			tail.width = this.body[j].width / 3f;
			tail.frameInt = 0;
			tail.dir = 0;
			this.bodyVal[j] = tail;
		}
		this.easeY = new Easing(0f);
		this.camShake = new Boing(0.6f, 1f);
		this.camShake.Start(1f);
		this.inEffectFrames = this.gfx.GetLevelGfxFrames("Enemies/EnemyCyra", new int[] {
			139,
			140,
			141,
			142,
			143,
			141,
			140,
			139
		});
		this.status = "wait";
		this.time = 0;
		// Randomises the order of the four snake comments once per snake.
		this.commentArray = this.game.ShuffleIntArray(new int[]
		{
			1,
			2,
			3,
			4
		});
	}

	private Sprite BallFrame(int nr) {
		return this.frames[this.ballFrames[nr]];
	}

	/// <summary>
	/// Fetches the enemy audio source that PlaySnakeLoop and DoSnakeLoop reuse, so it must be
	/// called before StartSnake.
	/// </summary>
	public void StartSnakeSound() {
		this.audiosource = this.snd.GetEnemyAudioSource();
		this.audiosource.clip = this.snd.levelClips["BigSnakeAppear1"];
		this.audiosource.Play();
	}

	/// <summary>
	/// In the initial wait status only the frame counter advances.
	/// </summary>
	public override void DoFrameEvent() {
		this.time++;
		if (this.status == "waitEnter") {
			this.DoWaitEnter();
		}
		else if (this.status == "run") {
			this.DoRun();
		}
		else if (this.status == "fadeoutsnake") {
			this.DoFadeOutSnake();
		}
	}

	private void DoFadeOutSnake() {
		if (this.audiosource.isPlaying) {
			// Drops 0.05 per frame, so a full volume of 1 reaches 0 in 20 frames, the same span
			// the time check below waits.
			this.loopVol -= 0.05f;
			if (this.loopVol <= 0f) {
				this.loopVol = 0f;
			}
			this.audiosource.volume = this.loopVol;
		}
		// After 21 frames control goes back to Cyra, then this object frees its sprites and audio.
		if (this.time > 20) {
			this.cyra.StartSnake2();
			this.Kill();
		}
	}

	private void DoWaitEnter() {
		this.DoSnakeLoop();
		// The entry effect shows at the right edge 40 frames before the head appears next to it.
		if (this.time == 60) {
			this.StartInEffect(3200f, this.levelYarray[2] - 24);
		}
		// The first entry always comes from the right, moving left on the lowest-index-2 lane.
		if (this.time >= 100) {
			this.levelNr = 2;
			this.levelInNr = this.levelNr;
			this.StartHead(-1, 3192f, this.levelYarray[this.levelNr] - 24);
			this.StartBody();
			this.SetCanBeHurt(true);
			this.status = "run";
			this.runStatus = "in";
			this.time = 0;
		}
	}

	/// <summary>
	/// Switches the already playing source to the looping crawl clip, starting silent and fading in
	/// through DoSnakeLoop.
	/// </summary>
	private void PlaySnakeLoop() {
		this.audiosource.clip = this.snd.levelClips["BigSnakeCrawl"];
		this.audiosource.loop = true;
		this.audiosource.Play();
		this.audiosource.volume = 0f;
		this.audiosource.panStereo = 0.6f;
		this.loopVol = 0f;
		this.loopStatus = "fadein";
	}

	/// <summary>
	/// Picks the lane for the next entry from the player's side of middleX and how their locY
	/// compares with the lane values; inDir -1 means entering from the right. Most branches avoid
	/// the current lane, e.g. inDir -1, player left of middle, locY 300 and levelNr 2 gives 1.
	/// </summary>
	private int ChooseLevelIn(int inDir) {
		Player player = this.cyra.player;
		int result;
		if (inDir == -1) {
			if (player.locX < this.cyra.middleX) {
				if (player.locY > this.levelYarray[1]) {
					if (this.levelNr != 1) {
						result = 1;
					}
					else {
						result = 2;
					}
				}
				else if (player.locY > this.levelYarray[0]) {
					if (this.levelNr != 2) {
						result = 2;
					}
					else {
						result = 1;
					}
				}
				else if (this.levelNr != 1) {
					result = 1;
				}
				else {
					result = 2;
				}
			}
			else if (player.locY > this.levelYarray[1]) {
				if (this.levelNr != 2) {
					result = 2;
				}
				else {
					result = 1;
				}
			}
			else if (this.levelNr != 1) {
				result = 1;
			}
			else {
				result = 2;
			}
		}
		else if (player.locX > this.cyra.middleX) {
			if (player.locY > this.levelYarray[1]) {
				result = 1;
			}
			else if (player.locY > this.levelYarray[0]) {
				if (this.game.GetRandomNumber() < 0.5f) {
					result = 0;
				}
				else if (this.levelNr != 2) {
					result = 2;
				}
				else {
					result = 0;
				}
			}
			else if (this.game.GetRandomNumber() < 0.5f) {
				if (this.levelNr != 0) {
					result = 1;
				}
				else {
					result = 0;
				}
			}
			else if (this.levelNr != 1) {
				result = 1;
			}
			else {
				result = 2;
			}
		}
		else
            if (player.locY > this.levelYarray[1]) {
			if (this.levelNr != 2) {
				result = 2;
			}
			else {
				result = 1;
			}
		}
		else
                if (player.locY > this.levelYarray[0]) {
			if (this.levelNr != 1) {
				result = 1;
			}
			else {
				result = 2;
			}
		}
		else {
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Decides which lane to move to once the head crosses the change line in direction inDir.
	/// </summary>
	private int CheckMoveLevel(int inDir) {
		int result = 1;
		Player player = this.cyra.player;
		// From the second entry on, if the player is ahead of the head and within 30 pixels of its
		// y, the snake keeps its lane, up to two times running.
		if (this.samelevel < 2 && this.moves > 1 && ((inDir == 1 && player.locX > this.head.x) || (inDir == -1 && player.locX < this.head.x))) {
			if (Mathf.Abs(player.locY - this.head.y) < 30f) {
				this.samelevel++;
				return this.levelNr;
			}
		}
		// The checks below run in order and a later match replaces result.
		if (player.locY > this.levelYarray[1]) {
			if (this.levelNr == 0) {
				result = 1;
			}
			else {
				result = 2;
			}
		}
		if (player.locY > this.levelYarray[0]) {
			result = 1;
		}
		if (inDir == -1) {
			if (this.levelNr == 2) {
				result = 1;
			}
			else {
				result = 0;
			}
		}
		// Tracks repeated choices of the current lane; the counter resets after the second repeat.
		if (result == this.levelNr) {
			this.samelevel++;
			if (this.samelevel > 1) {
				this.samelevel = 0;
				if (this.levelNr == 1) {
					this.levelNr = 2;
				}
				else if (this.levelNr == 2) {
					this.levelNr = 1;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Places the head at a side edge; the logical x is stored on this while the sprite starts 22
	/// pixels further back against the travel direction.
	/// </summary>
	private void StartHead(int inDir, float inX, float inY) {
		this.x = inX;
		this.y = inY;
		this.curlTime = 10;
		this.head.SetDir(inDir, false);
		this.head.SetSprite(this.frames[102]);
		this.head.SetActive(true);
		this.head.SetPos(this.x - 22 * inDir, this.y);
		this.head.status = "fadein";
		this.head.time = 0;
		this.head.speedX = 1f;
		this.head.speedY = 0f;
		// Pans the entry sound to the entry side, e.g. inDir -1 (coming from the right) pans +0.6.
		this.snd.PlayLevelGameSound("BigSnakeEnter", -0.6f * inDir, 1f);
		this.moves++;
	}

	/// <summary>
	/// Lines up all segments behind the head at 32-pixel steps, e.g. x 3192 moving left puts
	/// segment 0 at 3243 and segment 79 at 5771; MoveBody then pulls them together.
	/// </summary>
	private void StartBody() {
		for (int i = 0; i < 80; i++) {
			this.bodyVal[i].x = this.x + (float)(51 + i * 32) * -this.head.direction;
			this.bodyVal[i].y = this.y;
			this.body[i].SetActive(true);
			this.body[i].SetPos(this.bodyVal[i].x, this.y);
			this.body[i].SetDir(this.head.direction, false);
			this.body[i].status = "in";
		}
	}

	public void StartSnake() {
		this.PlaySnakeLoop();
		this.status = "waitEnter";
		this.time = 0;
	}

	private void MoveSnake() {
		this.MoveHead();
		this.MoveBody();
	}

	/// <summary>
	/// Speed grows by 0.02 below 3 and 0.01 above, plus the unconditional 0.02 further down, so
	/// 0.04 or 0.03 per frame.
	/// </summary>
	private void MoveHead() {
		if (this.head.speedX < 3f) {
			this.head.speedX += 0.02f;
		}
		else {
			this.head.speedX += 0.01f;
		}
		float curlScale = 0.5f;
		// Curl returns 0 to 1, so the head bobs by up to 2 pixels.
		float curledY = this.y - this.Curl(this.curlTime) * 4f * curlScale;
		this.x += this.head.speedX * this.head.direction - this.moveY * 1.3f * this.head.direction;
		this.head.SetPos(this.x - 4f * this.head.direction, curledY + 5f);
		this.head.speedX += 0.02f;
		if (this.head.direction == 1) {
			this.speedRight = this.head.speedX;
		}
		else {
			this.speedLeft = this.head.speedX;
		}
		// hitInt counts down the hit flash set by HurtSnake, DoGetHurt or StartBzz and restores
		// normal colour on reaching 0.
		if (this.hitInt > 0) {
			this.hitInt--;
			if (this.hitInt == 0) {
				this.gfx.SetNormalColor(this.head.renderer);
			}
		}
	}

	/// <summary>
	/// Each segment follows the one ahead, with segment 0 following the head; the order of the loop
	/// matters because segment i reads body[i - 1] already placed this frame.
	/// </summary>
	private void MoveBody() {
		float aheadY = 0f;
		for (int i = 0; i < 80; i++) {
			if (this.bodyVal[i].hitInt > 0) {
				this.bodyVal[i].hitInt--;
				if (this.bodyVal[i].hitInt == 0) {
					this.gfx.SetNormalColor(this.body[i].renderer);
				}
			}
			// When the head reverses, each segment hides, restarts its entry and snaps to the new
			// entry lane, so the body reappears in order as it crosses the edge.
			if (this.body[i].direction != this.head.direction) {
				this.body[i].direction = this.head.direction;
				this.body[i].SetDir(this.head.direction, false);
				this.body[i].SetSprite(null);
				this.body[i].status = "in";
				this.body[i].time = 0;
				this.bodyVal[i].y = this.levelYarray[this.levelInNr] - 24;
			}
			float targetX;
			// Segment 0 keeps 30 pixels behind the head's logical x and compares against a point
			// 10 pixels above the head sprite.
			if (i == 0) {
				targetX = this.x + 30f * -this.head.direction;
				aheadY = this.head.y - 10f;
			}
			else {
				targetX = this.body[i - 1].x + this.bodyVal[i].width * -this.head.direction;
				aheadY = this.bodyVal[i - 1].y;
			}
			// A vertical gap to the leader pulls the segment 1.6 pixels forward per pixel of gap,
			// e.g. a 10 pixel gap moves it 16 pixels toward the head, so slopes look compressed.
			this.bodyVal[i].x = targetX - Mathf.Abs(aheadY - this.bodyVal[i].y) * 1.6f * -this.head.direction;
			string bodyStatus = this.body[i].status;
			if (bodyStatus != null) {
				if (bodyStatus != "in") {
					if (bodyStatus == "change") {
						float previousY = this.bodyVal[i].y;
						this.bodyVal[i].y = this.bodyVal[i].easeY.FrameEvent();
						// A segment counts as settled only when the easing is done and its y
						// stopped changing; out then needs no further updates here.
						if (this.bodyVal[i].easeY.IsDone() && previousY == this.bodyVal[i].y) {
							this.body[i].status = "out";
							this.body[i].time = 0;
						}
					}
				}
				else {
					this.CheckFadeInBody(i);
					// Each segment changes lane at the same x line as the head, so the lane change
					// travels down the body.
					if ((this.body[i].direction == -1 && this.bodyVal[i].x < 3070f) || (this.head.direction == 1 && this.bodyVal[i].x > 2905f)) {
						float inSpeed;
						if (this.body[i].direction == 1) {
							inSpeed = this.speedRight;
						}
						else {
							inSpeed = this.speedLeft;
						}
						// Faster passes ease quicker, e.g. speed 5 gives 60 - 20 = 40 frames;
						// segments use factor 4, the head 3.
						this.bodyVal[i].easeY.Start(this.bodyVal[i].y, this.levelYarray[this.levelNr] - 24, 60 - (int)(inSpeed * 4f), false, false, false);
						this.body[i].status = "change";
					}
				}
			}
			float curlAmplitude;
			// The curl fades toward the tail: segment 79 keeps 1 - 49/70 = 0.3 of the amplitude.
			if (i > 30) {
				curlAmplitude = 1f - (i - 30) / 70f;
			}
			else {
				curlAmplitude = 1f;
			}
			// Each segment's curl is 8 frames behind the one ahead on a 60-frame cycle, forming a
			// travelling wave; smaller balls are pushed lower by 18 minus their spacing value.
			this.body[i].SetPos(this.bodyVal[i].x, this.bodyVal[i].y - this.Curl(this.curlTime + 8 * i) * 5f * curlAmplitude + (18f - this.bodyVal[i].width));
		}
	}

	private int GetTailWidth(int i) {
		int result;
		if (i == 77) {
			result = 42;
		}
		else if (i == 78) {
			result = 42;
		}
		else if (i == 79) {
			result = 10;
		}
		else {
			result = 22;
		}
		return result;
	}

	/// <summary>
	/// For the last three segments the requested frame moves at most one step along framePos from
	/// the stored one, except that 0 is taken directly; the step is then mapped to a sprite index
	/// per segment.
	/// </summary>
	private int GetRotateFrame(int i, int nr) {
		if (i >= 77) {
			int currentPos = this.framePos.IndexOf(this.bodyVal[i].frameInt);
			int targetPos = this.framePos.IndexOf(nr);
			if (Mathf.Abs(targetPos - currentPos) > 1 && nr != 0) {
				if (targetPos < currentPos) {
					nr = this.framePos[currentPos - 1];
				}
				else {
					nr = this.framePos[currentPos + 1];
				}
			}
			this.bodyVal[i].frameInt = nr;
		}
		int result;
		if (i == 77) {
			if (nr == 0) {
				result = 116;
			}
			else if (nr == 1) {
				result = 126;
			}
			else if (nr == 2) {
				result = 127;
			}
			else if (nr == 3) {
				result = 128;
			}
			else if (nr == 4) {
				result = 117;
			}
			else if (nr == 5) {
				result = 118;
			}
			else if (nr == 6) {
				result = 125;
			}
			else {
				result = 116;
			}
		}
		else if (i == 78) {
			if (nr == 0) {
				result = 132;
			}
			else if (nr == 1) {
				result = 136;
			}
			else if (nr == 2) {
				result = 137;
			}
			else if (nr == 3) {
				result = 138;
			}
			else if (nr == 4) {
				result = 133;
			}
			else if (nr == 5) {
				result = 134;
			}
			else if (nr == 6) {
				result = 135;
			}
			else {
				result = 132;
			}
		}
		else if (i == 79) {
			result = 112;
		}
		else if (nr == 0) {
			result = 112;
		}
		else if (nr == 1) {
			result = 119;
		}
		else if (nr == 2) {
			result = 120;
		}
		else if (nr == 3) {
			result = 121;
		}
		else if (nr == 4) {
			result = 122;
		}
		else if (nr == 5) {
			result = 123;
		}
		else if (nr == 6) {
			result = 124;
		}
		else {
			result = 112;
		}
		return result;
	}

	private void StartInEffect(float inX, float inY) {
		this.game.effects.AddEffect(this.inEffectFrames, 6, inX, inY, 0f, 0f, 1, null, "Level", 100, 0, null, 0, 1f, 1f);
	}

	/// <summary>
	/// A hidden segment gets its ball sprite on the second frame inside the visible band, x below
	/// 3250 moving left or above 2760 moving right.
	/// </summary>
	private void CheckFadeInBody(int i) {
		if ((this.body[i].direction == -1 && this.body[i].x < 3250f) || (this.body[i].direction == 1 && this.body[i].x > 2760f)) {
			this.body[i].time++;
			if (this.body[i].time == 2) {
				this.body[i].SetSprite(this.BallFrame(this.body[i].version));
			}
		}
	}

	/// <summary>
	/// Runs one frame of the snake: voice comments, shot checks, the runStatus machine, head
	/// animation, rumble, player contact and loop audio.
	/// </summary>
	private void DoRun() {
		// Comments are timed by 120 frames without Cyra speaking; after the fourth, commentNr
		// keeps growing but nothing more plays.
		if (!this.cyra.voice.IsPlaying()) {
			this.commentTime++;
		}
		if (this.commentTime > 120) {
			this.commentTime = 0;
			this.commentNr++;
			if (this.commentNr <= 4) {
				this.cyra.PlayVoice("CommentSnakeA" + this.commentArray[this.commentNr - 1], true, true, null);
			}
		}
		this.curlTime++;
		this.CheckShot();
		this.moveY = 0f;
		if (this.runStatus == "in") {
			this.MoveSnake();
			// Crossing the change line picks a new lane and starts the vertical ease from the
			// current y.
			if ((this.head.direction == -1 && this.x < 3070f) || (this.head.direction == 1 && this.x > 2905f)) {
				this.levelNr = this.CheckMoveLevel(this.head.direction);
				float inSpeed;
				if (this.head.direction == 1) {
					inSpeed = this.speedRight;
				}
				else {
					inSpeed = this.speedLeft;
				}
				this.easeY.Start(this.y, this.levelYarray[this.levelNr] - 24, 60 - (int)(inSpeed * 3f), false, false, false);
				this.runStatus = "change";
			}
		}
		else if (this.runStatus == "change") {
			float previousY = this.y;
			this.y = this.easeY.FrameEvent();
			// Stored so MoveHead slows horizontal travel while the head climbs or drops.
			this.moveY = Mathf.Abs(this.y - previousY);
			this.MoveSnake();
			if (this.easeY.IsDone()) {
				this.runStatus = "out";
			}
		}
		else if (this.runStatus == "out") {
			this.MoveSnake();
			if (this.head.direction == 1) {
				// Only a rightward pass may end the phase, and only after the tail passes x 3330.
				if (this.moves >= 5 || this.cyra.GetHealthPercentage() < 0.3f) {
					if (this.body[79].x > 3330f) {
						this.status = "fadeoutsnake";
						this.time = 0;
					}
					// Returning here skips head animation, rumble, player contact and loop audio
					// for the frames until the tail leaves.
					return;
				}
			}
			// When the player is at or above the top lane value, a leftward pass runs 100 pixels
			// further before the next entry starts.
			if ((this.head.direction == -1 && this.body[79].x < 2840 - ((this.cyra.player.locY <= this.levelYarray[0]) ? 100 : 0)) || (this.head.direction == 1 && this.body[79].x > 3120f)) {
				// The head is still on the side it left through, so the snake re-enters from that
				// same side going the other way.
				if (this.x < this.cyra.middleX) {
					this.levelNr = this.ChooseLevelIn(1);
				}
				else {
					this.levelNr = this.ChooseLevelIn(-1);
				}
				this.levelInNr = this.levelNr;
				this.runStatus = "effect";
				this.head.time = 0;
				this.StartInEffect((this.x < this.cyra.middleX) ? 2764f : 3200f, this.levelYarray[this.levelNr] - 24);
			}
		}
		else if (this.runStatus == "effect") {
			this.MoveSnake();
			this.head.time++;
			if (this.head.time > 30) {
				this.head.time = 0;
				// After 30 frames the head enters at 2780 moving right or 3192 moving left, and
				// rumbleTime restarts the shake ramp.
				if (this.x < this.cyra.middleX) {
					this.StartHead(1, 2780f, this.levelYarray[this.levelNr] - 24);
				}
				else {
					this.StartHead(-1, 3192f, this.levelYarray[this.levelNr] - 24);
				}
				this.runStatus = "in";
				this.rumbleTime = 0;
			}
		}
		// Fade-in shows frames 103 to 107 at head.time 4, 8, 12, 16 and 20, then switches to run.
		if (this.head.status == "fadein") {
			this.head.time++;
			if (this.head.time % 4 == 0) {
				this.head.SetSprite(this.frames[102 + this.head.time / 4]);
				if (this.head.time >= 20) {
					this.head.status = "run";
				}
			}
		}
		else if (this.head.status == "run") {
			if ((this.head.direction == -1 && this.x < 2850f) || (this.head.direction == 1 && this.x > 3150f)) {
				this.head.status = "fadeout";
				this.head.time = 0;
				this.head.SetSprite(this.frames[106]);
			}
		}
		else if (this.head.status == "fadeout") {
			this.head.time++;
			if (this.head.time % 4 == 0) {
				this.head.SetSprite(this.frames[107 - this.head.time / 4]);
				if (this.head.time >= 20) {
					this.head.status = "done";
					this.head.SetSprite(null);
				}
			}
		}
		this.DoRumble();
		this.CheckHitPlayers();
		this.DoSnakeLoop();
	}

	/// <summary>
	/// Pan follows the head relative to the player's centre, 250 pixels per full unit, clamped to
	/// ±0.6.
	/// </summary>
	private void DoSnakeLoop() {
		if (this.audiosource.isPlaying) {
			float pan = Mathf.Clamp((this.head.x - this.game.GetPlayerCenterX()) / 250f, -0.6f, 0.6f);
			this.audiosource.panStereo = pan;
			if (this.loopStatus == "fadein") {
				// Fades in by 0.6 per frame, so full volume is reached on the second frame.
				this.loopVol += 0.6f;
				if (this.loopVol >= 1f) {
					this.loopVol = 1f;
					this.loopStatus = "idle";
				}
				this.audiosource.volume = this.loopVol;
			}
			else if (this.loopStatus == "fadeout") {
				// Fades out by 0.02 per frame, about 50 frames from full volume.
				this.loopVol -= 0.02f;
				if (this.loopVol <= 0f) {
					this.loopVol = 0f;
					this.loopStatus = "idle";
				}
				this.audiosource.volume = this.loopVol;
			}
		}
	}

	private void DoRumble() {
		this.rumbleTime++;
		float rumbleStrength;
		// Rumble ramps up over 100 frames after an entry resets rumbleTime, then down over the next
		// 100.
		if (this.rumbleTime < 100) {
			rumbleStrength = this.rumbleTime / 100f;
		}
		else {
			if (this.rumbleTime >= 200) {
				return;
			}
			rumbleStrength = 1f - Mathf.Max(0f, (this.rumbleTime - 100) / 100f);
		}
		// camShake only advances while the rumble is active.
		this.game.BounceCam(0f, this.camShake.FrameEvent() * rumbleStrength);
	}

	/// <summary>
	/// Damages each player in play touching a segment, in a box 10 pixels to each side and from 10
	/// above to 40 below its position, pushed in that segment's direction.
	/// </summary>
	private void CheckHitPlayers() {
		Player player = this.game.player;
		Player playerB = this.game.playerB;
		bool playerInPlay = this.game.playerOnA && this.game.player.InPlay(true, true);
		bool playerBInPlay = this.game.playerOnB && this.game.playerB.InPlay(true, true);
		for (int i = 0; i < 80; i++) {
			if (playerInPlay && player.locX > this.body[i].x - 10f && player.locX < this.body[i].x + 10f && player.locY > this.body[i].y - 10f && player.locY < this.body[i].y + 40f) {
				player.SetHit(this.body[i].direction, 1f, -3f, 20, false, 3, false);
			}
			if (playerBInPlay && playerB.locX > this.body[i].x - 10f && playerB.locX < this.body[i].x + 10f && playerB.locY > this.body[i].y - 10f && playerB.locY < this.body[i].y + 40f) {
				playerB.SetHit(this.body[i].direction, 1f, -3f, 20, false, 3, false);
			}
		}
		// The head uses a wider 16-pixel box.
		if (playerInPlay && player.locX > this.head.x - 16f && player.locX < this.head.x + 16f && player.locY > this.head.y - 10f && player.locY < this.head.y + 40f) {
			player.SetHit(this.head.direction, 1f, -3f, 20, false, 3, false);
		}
		if (playerBInPlay && playerB.locX > this.head.x - 16f && playerB.locX < this.head.x + 16f && playerB.locY > this.head.y - 10f && playerB.locY < this.head.y + 40f) {
			playerB.SetHit(this.head.direction, 1f, -3f, 20, false, 3, false);
		}
	}

	/// <summary>
	/// Maps time onto a 60-frame cycle rising 0 to 1 and back to 0, e.g. 0 gives 0 and 45 gives
	/// 0.5.
	/// </summary>
	private float Curl(float inTime) {
		inTime = 60f - inTime % 60f;
		if (inTime <= 30f) {
			return this.EaseInOut(inTime, 0f, 1f, 30f);
		}
		return 1f - this.EaseInOut(inTime - 30f, 0f, 1f, 30f);
	}

	/// <summary>
	/// Quadratic ease in-out from inStart by inEnd over inDuration; progress runs 0 to 2, first
	/// half accelerating, second half slowing.
	/// </summary>
	private float EaseInOut(float inTime, float inStart, float inEnd, float inDuration) {
		float progress = inTime / (inDuration / 2f);
		if (progress < 1f) {
			return inEnd / 2f * progress * progress + inStart;
		}
		return -inEnd / 2f * ((progress -= 1f) * (progress - 2f) - 1f) + inStart;
	}

	/// <summary>
	/// Tests the head (i = -1, using the logical x) and segments 0 to 78, draining every shot that
	/// hits each part before the next; returns true once any hit was handled.
	/// </summary>
	protected override bool CheckShot() {
		if (!this.CheckIfShootable()) {
			return false;
		}
		int lastWeaponId = -1;
		int hitCount = 0;
		int segmentCount = 79;
		for (int i = -1; i < segmentCount; i++) {
			int[] hurtArray;
			if (i == -1) {
				hurtArray = this.game.CheckGotShot(1, this.x - 16f, this.x + 16f, this.head.y - 26f, this.head.y + 26f, true, 0, false);
			}
			else {
				hurtArray = this.game.CheckGotShot(1, this.body[i].x - 16f, this.body[i].x + 16f, this.body[i].y - 26f, this.body[i].y + 26f, true, 0, false);
			}
			while (hurtArray != null) {
				hitCount++;
				// Consecutive hits with the same hurtArray[6] within one check get their damage
				// divided by the running hit count. The second hit deals half, the third a third.
				if (lastWeaponId == hurtArray[6]) {
					hurtArray[0] /= hitCount;
				}
				lastWeaponId = hurtArray[6];
				this.killSource = hurtArray[8];
				this.HurtSnake(i, "bullet", hurtArray);
				if (i == -1) {
					hurtArray = this.game.CheckGotShot(1, this.x - 16f, this.x + 16f, this.head.y - 26f, this.head.y + 26f, true, 0, false);
				}
				else {
					hurtArray = this.game.CheckGotShot(1, this.body[i].x - 16f, this.body[i].x + 16f, this.body[i].y - 26f, this.body[i].y + 26f, true, 0, false);
				}
			}
		}
		return lastWeaponId >= 0;
	}

	/// <summary>
	/// Returns the push side from the first part within 40 pixels in x and 30 in y of the melee
	/// hit, testing the head first; 0 if none.
	/// </summary>
	protected override int CheckHitMelee(Hurt.Melee inHurt) {
		for (int i = -1; i < 79; i++) {
			int result;
			if (i == -1) {
				result = this.CheckHitShakePart(inHurt.x, inHurt.y, this.x, this.y);
			}
			else {
				result = this.CheckHitShakePart(inHurt.x, inHurt.y, this.body[i].x, this.body[i].y);
			}
			if (result != 0) {
				return result;
			}
		}
		return 0;
	}

	/// <summary>
	/// Returns 1 when the hit is left of the part's x and -1 when at or right of it.
	/// </summary>
	private int CheckHitShakePart(float inHitX, float inHitY, float inX, float inY) {
		int result;
		if (inHitX < inX - 40f) {
			result = 0;
		}
		else if (inHitX > inX + 40f) {
			result = 0;
		}
		else if (inHitY < inY - 30f) {
			result = 0;
		}
		else if (inHitY > inY + 30f) {
			result = 0;
		}
		else if (inHitX < inX) {
			result = 1;
		}
		else {
			result = -1;
		}
		return result;
	}

	/// <summary>
	/// Passes damage to Cyra; for weapon ids 18 and 5000 or 19 the snake flashes a Bzz colour,
	/// otherwise every part flashes the hit colour for 3 frames.
	/// </summary>
	private void HurtSnake(int i, string inVer, int[] inArray) {
		if (this.cyra.DoGetHurtSnake(inVer, inArray[0], 1)) {
			if (inArray[6] == 18 || inArray[6] == 5000) {
				this.StartBzz(0);
				return;
			}
			if (inArray[6] == 19) {
				this.StartBzz(1);
				return;
			}
			for (int j = 0; j < 79; j++) {
				this.gfx.SetHitColor(this.body[j].renderer);
				this.bodyVal[j].hitInt = 3;
			}
			this.gfx.SetHitColor(this.head.renderer);
			this.hitInt = 3;
		}
	}

	/// <summary>
	/// If this hit would take Cyra's health to 0 or below, health is first raised to inVal + 1, so
	/// damage through this path cannot kill; it always reports true.
	/// </summary>
	protected override bool DoGetHurt(string inVer, int inVal = 0, int inDir = 0) {
		if (this.cyra.health - inVal <= 0) {
			this.cyra.health = inVal + 1;
		}
		if (this.cyra.DoGetHurtSnake(inVer, inVal, inDir)) {
			for (int i = 0; i < 79; i++) {
				this.gfx.SetHitColor(this.body[i].renderer);
				this.bodyVal[i].hitInt = 3;
			}
			this.gfx.SetHitColor(this.head.renderer);
			this.hitInt = 3;
		}
		return true;
	}

	/// <summary>
	/// Aim direction is 1 whatever the inputs.
	/// </summary>
	public override int GetAim(int inDir, float inX, float inY, bool inNotClose = false) {
		return 1;
	}

	/// <summary>
	/// Only body segments are tested, within 26 pixels each way.
	/// </summary>
	protected override bool CheckStandardHit(float inX, float inY) {
		for (int i = 0; i < 80; i++) {
			if (inX >= this.body[i].x - 26f && inX <= this.body[i].x + 26f && inY >= this.body[i].y - 26f && inY <= this.body[i].y + 26f) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The first part within range wins, body segments before the head.
	/// </summary>
	protected override bool CheckHurtBomb(Hurt.Bomb inHurt) {
		for (int i = 0; i < 80; i++) {
			// dx and dy are 0 inside the hit box, so distance is measured to the box edge.
			float dx = Mathf.Max(new float[]
			{
				this.body[i].x - this.hitLeft - inHurt.x,
				0f,
				inHurt.x - (this.body[i].x + this.hitRight)
			});
			float dy = Mathf.Max(new float[]
			{
				this.body[i].y - this.hitTop - inHurt.y,
				0f,
				inHurt.y - (this.body[i].y + this.hitBottom)
			});
			float distance = Mathf.Sqrt(dx * dx + dy * dy);
			if (distance < inHurt.range) {
				// Strength is full up to a third of the range and falls to 0 at the edge, e.g.
				// half the range gives 1.5 - 0.75 = 0.75.
				float strength = this.game.LimitVal(1.5f - distance / inHurt.range * 1.5f, 0f, 1f);
				return this.DoHurtBomb(inHurt, strength, distance);
			}
		}
		float headDx = Mathf.Max(new float[]
		{
			this.x - this.hitLeft - inHurt.x,
			0f,
			inHurt.x - (this.x + this.hitRight)
		});
		float headDy = Mathf.Max(new float[]
		{
			this.y - this.hitTop - inHurt.y,
			0f,
			inHurt.y - (this.y + this.hitBottom)
		});
		float headDistance = Mathf.Sqrt(headDx * headDx + headDy * headDy);
		if (headDistance < inHurt.range) {
			float headStrength = this.game.LimitVal(1.5f - headDistance / inHurt.range * 1.5f, 0f, 1f);
            return this.DoHurtBomb(inHurt, headStrength, headDistance);
		}
		return false;
	}

    /// <summary>
    /// The laser hits the first part whose horizontal span overlaps minX to maxX and whose vertical
    /// span contains the laser's y.
    /// </summary>
    protected override bool CheckHurtLaser(Hurt.Laser inHurt)
    {
		for (int i = 0; i < 80; i++)
		{
			if (this.body[i].x - this.xOffset + this.hitRight >= inHurt.minX && this.body[i].x - this.xOffset - this.hitLeft <= inHurt.maxX && inHurt.y < this.body[i].y - this.yOffset + this.hitBottom && inHurt.y > this.body[i].y - this.yOffset - this.hitTop)
			{
				return this.DoHurtLaser(inHurt);
			}
		}
        if (this.x - this.xOffset + this.hitRight >= inHurt.minX && this.x - this.xOffset - this.hitLeft <= inHurt.maxX && inHurt.y < this.y - this.yOffset + this.hitBottom && inHurt.y > this.y - this.yOffset - this.hitTop)
        {
            return this.DoHurtLaser(inHurt);
        }
        return false;
    }

	/// <summary>
	/// The body null check lets this run after Kill has released the sprites.
	/// </summary>
	protected override void StartBzz(int inVer = 0) {
        if (this.body == null) {
			return;
		}
		for (int i = 0; i < 80; i++) {
			this.gfx.SetBzzColor(this.body[i].renderer, inVer);
			this.bodyVal[i].hitInt = 3;
		}
		this.gfx.SetBzzColor(this.head.renderer, inVer);
		this.hitInt = 3;
	}

	/// <summary>
	/// Body segments are tested before the head, within 26 pixels each way, and the first hit ends
	/// the check.
	/// </summary>
	protected override bool CheckHurtFlame(Hurt.Flame inHurt) {
		for (int i = 0; i < 80; i++) {
			if (inHurt.x >= this.body[i].x - 26f && inHurt.x <= this.body[i].x + 26f && inHurt.y >= this.body[i].y - 26f && inHurt.y <= this.body[i].y + 26f) {
				this.DoHurtFlame(inHurt);
				return true;
			}
		}
		if (inHurt.x >= this.x - 26f && inHurt.x <= this.x + 26f && inHurt.y >= this.head.y - 26f && inHurt.y <= this.head.y + 26f) {
			this.DoHurtFlame(inHurt);
			return true;
		}
		return false;
    }

	/// <summary>
	/// Each part asks the throwable for a hurt array; the first part it hits is recorded and
	/// handled, and no other part is tested.
	/// </summary>
	protected override bool CheckHurtThrowableAsBullet(Hurt.Throwable inHurt)
	{
		int[] hurtArray;
		for (int i = 0; i < 80; i++) {
			hurtArray = inHurt.throwable.GetBulletHurtArray(this.isHostile ? 1 : -1, this.body[i].x - this.bulletCollider.hitLeft, this.body[i].x + this.bulletCollider.hitRight, this.body[i].y - this.bulletCollider.hitTop, this.body[i].y + this.bulletCollider.hitBottom, true, this.bulletCollider.minDistance);
			if (hurtArray != null) {
				if (inHurt.throwable.targetsHit != null) {
					inHurt.throwable.targetsHit.Add(this);
				}
				this.killSource = hurtArray[8];
				this.bulletCollider.reactionAction(hurtArray);
				return true;
			}
		}
		hurtArray = inHurt.throwable.GetBulletHurtArray(this.isHostile ? 1 : -1, this.x - this.bulletCollider.hitLeft, this.x + this.bulletCollider.hitRight, this.head.y - this.bulletCollider.hitTop, this.head.y + this.bulletCollider.hitBottom, true, this.bulletCollider.minDistance);
		if (hurtArray != null) {
			if (inHurt.throwable.targetsHit != null) {
				inHurt.throwable.targetsHit.Add(this);
			}
			this.killSource = hurtArray[8];
			this.bulletCollider.reactionAction(hurtArray);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Hands the source back to the sound pool; clearing the field makes a second call do nothing.
	/// </summary>
	private void StopAudioLoop() {
		if (this.audiosource != null) {
			this.snd.ReturnEnemyLoop(this.audiosource, true);
			this.audiosource = null;
		}
	}

	/// <summary>
	/// Null checks let Kill run more than once.
	/// </summary>
	public override void Kill() {
		this.frames = null;
		if (this.body != null) {
			for (int i = 0; i < 80; i++) {
				this.body[i].Kill();
				this.body[i] = null;
			}
			this.body = null;
		}
		if (this.head != null) {
			this.head.Kill();
			this.head = null;
		}
		if (this.bodyVal != null) {
			for (int j = 0; j < 80; j++) {
				this.bodyVal[j].easeY = null;
			}
			this.bodyVal = null;
		}
		this.StopAudioLoop();
		this.SetCanBeHurt(false);
	}

	/// <summary>
	/// Per-segment state: x and y are the logical position before curl offsets, width is the
	/// spacing to the segment ahead, hitInt counts down the flash, and frameInt is the last
	/// rotation step from GetRotateFrame.
	/// </summary>
	private struct Tail {

		public float x;
        public float y;
        public Easing easeY;
        public float width;
        public int hitInt;
        public int dir;
        public int frameInt;
    }
}
