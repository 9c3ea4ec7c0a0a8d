/*
 * Runs one playable stage of a tile-based platformer. Initialization loads the map picked by the
 * static levelNumber and hellMode, turns tile properties into collision tiles, and reads the start
 * point and the ordered item positions from the object layer. Each unpaused Update advances a
 * fixed 1/60 s step through emitters, after images, the player and item pickup, then recomputes
 * the clamped scroll. The public methods let other code add effects, request a freeze, clear the
 * stage or retry it, while static fields carry level, loss count and clear times from one instance
 * to the next.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SelbeVel.General;
using SelbeVel.Gaming.Generic;
using SelbeVel.Gaming.Engines.Platforms;
using SelbeVel.Gaming.Engines;
using SelbeVel.Gaming.General;
using SelbeVel.Graphics;
using SelbeVel.Gaming.Systems.Tiles;
using SelbeVel.Gaming.Input;
using SelbeVel.Gaming.Systems.Particles;

namespace ParaParaParanoid
{
	public class TestState:SimpleGameState, IGameStage
	{
		/// <summary>
		/// Live after images; each stays listed until its Count drops to zero.
		/// </summary>
		List<AfterImage> mAfterImages = new List<AfterImage>();
		/// <summary>
		/// Rebuilt each unpaused step from the images that have ended; only these are painted and
		/// tested against the player, and the list is left as is while mPauseTime is running.
		/// </summary>
		List<AfterImage> mDrawAfterImages = new List<AfterImage>();
		
		List<TinyEmitter> mEmitters = new List<TinyEmitter>();
		/// <summary>
		/// Real elapsed time that keeps running while paused; it drives the feedback cursor blink
		/// and the prompt colour.
		/// </summary>
		float mGlobalTime;
		
		/// <summary>
		/// Stage clock in fixed steps; it stops while paused but keeps running during mPauseTime
		/// because it is advanced before that check.
		/// </summary>
		float mTime;
		
		/// <summary>
		/// Set by the first WinRequest so later calls cannot advance the level or record a time
		/// twice.
		/// </summary>
		bool mClear;
		
		BasicTileRoom<IBasicBounds2D, Tile, uint> mTileRoom;
		
		/// <summary>
		/// Zero-based index into the level lists, shared by every instance and incremented on each
		/// clear.
		/// </summary>
		public static int levelNumber = 0;
		
		public static int losesCount = 0;
		/// <summary>
		/// Clear times already formatted as mm:ss.fff; when it is non-empty, giving up leads to
		/// TimeScreen instead of TitleScreen.
		/// </summary>
		public static readonly List<string> STAGE_TIMES = new List<string>();
		
		public static bool hellMode = false;
		
		Player mPlayer;
		
		/// <summary>
		/// Toggled by input; mIsPaused copies it for painting during Update.
		/// </summary>
		bool mPaused;
		
		TileMap mTestMap;
		
		Vector2D mScrollPos;
		
		List<Coord2D> mItemPositions = new List<Coord2D>();
		
		/// <summary>
		/// Items must be collected in list order; a value equal to mItemPositions.Count means all
		/// are collected.
		/// </summary>
		int mNextItem = 0;
		
		Image mItemImage;
		
		/// <summary>
		/// While positive, Update only counts it down and returns, freezing emitters, after images
		/// and the player.
		/// </summary>
		float mPauseTime;
		
		bool mIsPaused;
		
		int mLevelNum;
		
		TextWriter mFeedbackControl = new TextWriter
			(
				false, 
				0, 
				Assets.SND_STEP,
				Assets.SND_STEP
			);
		
		/// <summary>
		/// Set to 1 while paused and fading at 0.25 per second afterwards, so the feedback text
		/// disappears over 4 seconds.
		/// </summary>
		float mFeedbackAlpha = 0;
		/// <summary>
		/// Seconds left of the like or boo animation; a key press sets it to 1.
		/// </summary>
		float mLikeTime = 0;
		bool mLike;
		
		protected override void OnDispose()
		{
			mTestMap.Dispose();
			mAfterImages.Clear();
			mDrawAfterImages.Clear();
			mEmitters.Clear();
			mItemPositions.Clear();
		}
		
		protected override void OnInitialize()
		{
			mFeedbackControl.Clear();
			mGlobalTime = 0f;
			mTime = 0;
			// One-based number for the HUD, taken before WinRequest increments the static index.
			mLevelNum = levelNumber + 1;
			mLikeTime = 0;
			
			
			// levelNumber must be a valid index into whichever list hellMode selects.
			mTestMap = new TileMap(@"assets\" + (hellMode? Assets.HELL_LEVEL_FILES[levelNumber] : Assets.LEVEL_FILES[levelNumber])  + ".tmx");
			mTestMap.Load();
			
			mNextItem = 0;
			mPauseTime = 0f;
			
			mItemImage = Assets.ITEM_IMAGES.GetImage(Rnd.Inst.Choose("cassette", "envelope", "file", "flopp", "folder"));
			
			TileMap.TileLayer layer = mTestMap.GetTileLayerByName("map");
			mTileRoom = new BasicTileRoom<IBasicBounds2D, Tile, uint> (mTestMap.GridSize.X, mTestMap.GridSize.Y, 16, 16, Tile.VOID);
			
			for(int y = 0; y < mTestMap.GridSize.Y; y++)
			{
				for(int x = 0; x < mTestMap.GridSize.X; x++)
				{
					// A cell without tile data stays VOID.
					TileData tileData = mTestMap.Tiles[layer.GetTileAt(x, y).Id];
					if(tileData != null)
					{
						// The checks run in sequence and each match overwrites the previous one,
						// so a tile marked both solid and damage ends up DAMAGE.
						if(tileData.Properties.ContainsKey("solid"))
						{
							mTileRoom.ModifyTileAt(x, y, Tile.SOLID);
						}
						
						if(tileData.Properties.ContainsKey("solidFromUp"))
						{
							mTileRoom.ModifyTileAt(x, y, Tile.PLATFORM);
						}
						
						if(tileData.Properties.ContainsKey("jump"))
						{
							mTileRoom.ModifyTileAt(x, y, Tile.JUMP);
						}
						
						if(tileData.Properties.ContainsKey("speedValue"))
						{
							// Invariant culture makes a value such as 1.5 parse with a dot
							// whatever the system locale.
							mTileRoom.ModifyTileAt(x, y, Tile.GetSpeedTile(float.Parse(tileData.Properties["speedValue"], System.Globalization.CultureInfo.InvariantCulture)));
						}
						
						if(tileData.Properties.ContainsKey("damage"))
						{
							mTileRoom.ModifyTileAt(x, y, Tile.DAMAGE);
						}
					}
				}
			}
			
			TileMap.ObjectLayer olayer = mTestMap.GetObjectLayerByName("obj");
			Coord2D startPos = new Coord2D();
			
			// Defaults used when the layer has no start object.
			int shadows = 2;
			float freq = 3f;
			
			foreach(TileMap.ObjectLayer.Object obj in olayer.Objects)
			{
				if(obj.Name == "start")
				{
					// Shifts the object position half a tile right and one tile down; with 16x16
					// tiles an object at (32, 64) starts the player at (40, 80).
					startPos = obj.Pos + new Coord2D(mTestMap.TileSize.X / 2, mTestMap.TileSize.Y);
					shadows = int.Parse(obj.Properties["shadows"]);
					freq    = float.Parse(obj.Properties["frequency"],  System.Globalization.CultureInfo.InvariantCulture);
				}
				else if(obj.ShapeType == TileMap.ObjectLayer.Object.SHAPE_TYPE.POLY_LINE)
				{
					// Every polyline vertex becomes one item in vertex order, centred in its tile:
					// vertex (0, 0) on an object at (100, 50) gives (108, 58).
					foreach(Coord2D coord in obj.Points)
					{
						mItemPositions.Add(obj.Pos + coord + 
						                  	new Coord2D(mTileRoom.TileWidth / 2, mTileRoom.TileHeight / 2));
					}
				}
			}
			
			mPlayer = new Player(mTileRoom, this, startPos, shadows, freq);
		}

		public TestState()
		{
			
		}
		
		public override void Update (float aDelta)
		{
			if(Assets.MusicPlayer.CurrentPlayingMusic != "bgm")
			{
				Assets.MusicPlayer.Play("bgm", true);
			}
			
			// Escape pauses; a second Escape unpauses and gives up at once, while Enter only
			// resumes.
			if(Keyboard.IsPressed(Key.Enter) || Keyboard.IsPressed(Key.Escape))
			{
				mPaused = !mPaused;
				Assets.SND_ITEM.Play();
				
				if (mPaused)
				{
					mFeedbackControl.Clear();
				}
				
				if(!mPaused && Keyboard.IsPressed(Key.Escape))
				{
					if(STAGE_TIMES.Count > 0)
					{
						SimpleGame.Inst.StateManager.SetNextState(new TimeScreen());
					}
					else
					{
						SimpleGame.Inst.StateManager.SetNextState(new TitleScreen());
					}
				}
			}
			
			mGlobalTime += aDelta;
			
			if(!mPaused)
			{
				// The real delta is replaced so that simulation and the stage clock do not depend
				// on frame time.
				aDelta = 1f / 60f;
				
				if(App.Descriptor.Mode != AppDescriptor.MODE.CHALLENGE)
				{
					mFeedbackAlpha -= 0.25f * aDelta;
					if(mFeedbackAlpha < 0)
					{
						mFeedbackAlpha = 0;
					}
					
					if(mLikeTime > 0)
					{
						mLikeTime -= aDelta;
						if(mLikeTime < 0)
						{
							mLikeTime = 0;
						}
					}
					
					if(Keyboard.IsPressed(Key.A))
					{
						mLikeTime = 1f;
						mLike = true;
						Assets.SND_JUMP.Play(0.5f, 0, 1.5f);
					}
					else if(Keyboard.IsPressed(Key.Z))
					{
						mLikeTime = 1f;
						mLike = false;
						Assets.SND_DYING.Play(0.5f, 0, 0.6f);
					}
				}
				
				mTime += aDelta;
				mIsPaused = false;
				
				if(mPauseTime > 0)
				{
					mPauseTime -= aDelta;
					return;
				}
				
				mDrawAfterImages.Clear();
				
				// Iterating backwards keeps RemoveAt from skipping the next element.
				for(int a = mEmitters.Count - 1; a >= 0; a--)
				{
					TinyEmitter emitter = mEmitters[a];
					emitter.Update(aDelta);
					
					if(emitter.IsEnd)
					{
						mEmitters.RemoveAt(a);
					}
					else
					{
						// Writing the local back keeps the updated value if the element type is a
						// value type.
						mEmitters[a] = emitter;
					}
				}
				
				for(int a = mAfterImages.Count - 1; a >= 0; a--)
				{
					AfterImage image = mAfterImages[a];
					image.Update(aDelta);
					
					if(image.HasEnded)
					{
						mDrawAfterImages.Add(image);
						// The flag tells the player whether every item has been collected.
						mPlayer.CheckCollisionWithAfterImage(image, mNextItem >= mItemPositions.Count);
					}
					
					mAfterImages[a] = image;
					
					// Removal happens after the image has been added to the draw list, so it can
					// still appear in this frame.
					if(image.Count <= 0)
					{
						mAfterImages.RemoveAt(a);
					}
				}
				
				mPlayer.Update(aDelta);
				
				if(mNextItem < mItemPositions.Count)
				{
					// Pickup needs the player within 12 pixels on both axes, measured 7 pixels
					// above its Y; a player at (100, 57) reaches an item at (110, 45).
					if(Math.Abs(mPlayer.X - mItemPositions[mNextItem].X) < 12 &&
					   Math.Abs(mPlayer.Y - 7 - mItemPositions[mNextItem].Y) < 12)
					{
						AddEmitter(new TinyEmitter(Assets.ITEM_EFFECT, new Vector3D(mItemPositions[mNextItem].X, mItemPositions[mNextItem].Y, 0)));
						mNextItem++;
						mItemImage = Assets.ITEM_IMAGES.GetImage(Rnd.Inst.Choose("cassette", "envelope", "file", "flopp", "folder"));
						
						if(mNextItem == mItemPositions.Count)
						{
							// The clear effect is placed at a fixed offset from the view's
							// top-left corner rather than at the item.
							AddEmitter(new TinyEmitter(Assets.CLEAR_EFFECT, new Vector3D(mScrollPos.X + 64, mScrollPos.Y + 16, 0)));
							Assets.SND_SPAWN.Play();
						}
						else
						{
							// Marks the next item so the player can see where to go.
							AddEmitter(new TinyEmitter(Assets.ITEM_EFFECT, new Vector3D(mItemPositions[mNextItem].X, mItemPositions[mNextItem].Y, 0)));
							Assets.SND_ITEM.Play();
						}
					}
				}
				
				CalculateScrollPosition();
			}
			else
			{
				mIsPaused = true;
				
				if(App.Descriptor.Mode != AppDescriptor.MODE.CHALLENGE)
				{
					mFeedbackControl.Process();
					mFeedbackAlpha = 1;
				}
			}
		}
		
		void CalculateScrollPosition()
		{
			// Centres the view on the player and then clamps it between 0 and map size minus
			// screen size; with 640-pixel-wide maps and a 256-pixel screen, player X 600 gives
			// 472, clamped to 384.
			mScrollPos.X = Math.Max((int)mPlayer.X - App.Display.MainSurface.Width / 2, 0);
			mScrollPos.Y = Math.Max((int)mPlayer.Y - App.Display.MainSurface.Height / 2, 0);
			
			mScrollPos.X = Math.Min(mTileRoom.Columns * mTileRoom.TileWidth - App.Display.MainSurface.Width, mScrollPos.X);
			mScrollPos.Y = Math.Min(mTileRoom.Rows * mTileRoom.TileHeight - App.Display.MainSurface.Height, mScrollPos.Y);
		}
		
		protected override void OnPaint (Painter g, float aDelta)
		{
			ScreenConsole.Inst.WatchField("AFTER IMAGES", mDrawAfterImages.Count);
			
			mTestMap.PaintLayer(g, mTestMap.GetTileLayerByName("map"), 0, 0, new SelbeVel.General.Rectangle((int)mScrollPos.X, (int)mScrollPos.Y, App.Display.MainSurface.Width, App.Display.MainSurface.Height));
			
			// Once all items are collected, good after images get a pulsing star behind them.
			bool revealLastItem = mNextItem >= mItemPositions.Count;
			
			foreach(AfterImage image in mDrawAfterImages)
			{
				if(revealLastItem && image.IsGood)
				{
					g.DrawStarPoligon(image.Pos.X - mScrollPos.X, image.Pos.Y - 8 - mScrollPos.Y, 18 + MathBasics.Sin(mTime * 4) * 4, 5,  
				                 mTime * 8, Palette.YELLOW, 0.5f);
				}
				image.Draw(g, (int)mScrollPos.X, (int)mScrollPos.Y, revealLastItem);
			}
			
			mPlayer.Draw(g, (int)mScrollPos.X, (int)mScrollPos.Y);
			
			if(mNextItem < mItemPositions.Count)
			{
				g.DrawStarPoligon(mItemPositions[mNextItem].X - mScrollPos.X, mItemPositions[mNextItem].Y - mScrollPos.Y, 12, 5,  
				                 mTime, Palette.YELLOW, 0.5f);
			
				g.DrawImage(mItemImage, (int)(mItemPositions[mNextItem].X - mScrollPos.X), 
				            (int)(mItemPositions[mNextItem].Y - mScrollPos.Y + MathBasics.Sin(mTime * 4) * 2));
			}
			
			g.DrawRectangle(new SelbeVel.General.Rectangle(0, 0, 256, 24), Palette.BLACK, 0.75f);
			g.DrawRectangle(new SelbeVel.General.Rectangle(0, 218, 256, 24), Palette.BLACK, 0.75f);
			
			foreach(TinyEmitter emitter in mEmitters)
			{
				emitter.Draw(g, new Coord2D(-(int)mScrollPos.X, -(int)mScrollPos.Y), Vector2D.One, 0);
			}
			
			if(mNextItem < mItemPositions.Count)
			{
				g.DrawText("MEMORIES LEFT: " + (mItemPositions.Count - mNextItem), Program.FNT_SMALL, new Vector2D(8, 8), 0);
			}
			
			g.DrawText("LEVEL: " + mLevelNum, Program.FNT_SMALL, new Vector2D(200, 8), 0);
			
			// Adding 100 and dropping the first character zero-pads to two digits, so 7 becomes
			// 07; minutes are capped at 99, and 65.25 s reads 01:05.250.
			string min = (Math.Min(MathBasics.GetMinutes(mTime), 99) + 100).ToString().Remove(0, 1);
			string sep = ":";
			string sec = ((int)mTime % 60 + 100).ToString().Remove(0, 1);
			string ms = min + sep + sec;
			
			ms+= "." + (1000 + (int)((mTime % 1) * 1000)).ToString().Remove(0, 1);
			
			g.DrawText("TIME: " + ms, Program.FNT_SMALL, new Vector2D(8, 226), 0);
			
			if(mIsPaused)
			{
				g.DrawRectangle(App.Display.MainSurface.GetBitmap().FullRect, Palette.BLACK, 0.75f);
				g.DrawText("P A U S E", Program.FNT_SMALL, new Vector2D(App.Display.MainSurface.Width / 2 - 30, App.Display.MainSurface.Height / 2), 0);
				
				g.DrawText("  PRESS ENTER TO RESUME\n   OR ESCAPE TO GIVE UP", Program.FNT_SMALL, new Vector2D(App.Display.MainSurface.Width / 2 - 80, App.Display.MainSurface.Height / 2 + 24), 0);
			}
			
			if(App.Descriptor.Mode != AppDescriptor.MODE.CHALLENGE)
			{
				if(mIsPaused)
				{
					g.DrawText("TYPE FEEDBACK TEXT HERE:", Program.FNT_SMALL, new SelbeVel.General.Vector2D(8, 8), 0, Palette.CreateColor(mGlobalTime));
				}
				
				mFeedbackControl.Draw
				(
					g, Program.FNT_SMALL, mGlobalTime % 1 > 0.5f, 
					mIsPaused? '_' : ' ', 8, 16, 40, 
					mIsPaused? Palette.LIGHT_GRAY : Palette.WHITE, Palette.WHITE, mFeedbackAlpha
				);
				
				g.DrawText(App.Inst.ReplayReport, Program.FNT_SMALL, new Vector2D(100, 230), 0, Palette.WHITE, 0.5f);
				
				if(mLikeTime > 0)
				{
					// Like bounces upwards; boo sinks, flips vertically, wobbles and turns gray.
					g.DrawImage(Assets.IMG_LIKE, 
					            230,
					            200 + (mLike? -1 : 1) * 
					            (mLike? Interpolation.Jump(mLikeTime * 4) : Interpolation.EaseInSin(1 - mLikeTime)) * 8,
					            1, mLike? 1 : -1, mLike? 0 : Interpolation.Sin(mLikeTime * 25) * MathBasics.HALF_PI * 0.125f,
					            mLike? Palette.WHITE : Palette.GRAY);
					
					g.DrawText(mLike? "I LIKE!" : "BOO U_u", Program.FNT_SMALL, new Vector2D(200, 216));
				}
				else if(!mIsPaused && mTime < 3)
				{
					// The hint fades out over the first 3 seconds of stage time.
					g.DrawText("  Use A or Z\nFor Fast Feedback", Program.FNT_SMALL, new Vector2D(130, 200), 0, Palette.WHITE, (3f - mTime) / 3);
				}
			}
		}
		
		public void AddAfterImage(AfterImage aAfterImage)
		{
			mAfterImages.Add(aAfterImage);
		}
		
		public void AddEmitter(TinyEmitter aEmitter)
		{
			mEmitters.Add(aEmitter);
		}
		
		public void SetPauseTime(float aTime)
		{
			// Overwrites any time still remaining instead of adding to it.
			mPauseTime = aTime;
		}
		
		/// <summary>
		/// Records the formatted time, increments the static level and switches to WinState when
		/// the levels run out, or in normal non-hell mode once losses exceed the level count;
		/// otherwise a new instance loads the next level.
		/// </summary>
		public void WinRequest()
		{
			if(!mClear)
			{
				string min = (Math.Min(MathBasics.GetMinutes(mTime), 99) + 100).ToString().Remove(0, 1);
				string sep = ":";
				string sec = ((int)mTime % 60 + 100).ToString().Remove(0, 1);
				string ms = min + sep + sec;
			
				ms+= "." + (1000 + (int)((mTime % 1) * 1000)).ToString().Remove(0, 1);

				levelNumber++;
				mClear = true;
				TestState.STAGE_TIMES.Add(ms);
				Assets.SND_SPAWN.Play();
				
				if(levelNumber >= (hellMode? Assets.HELL_LEVEL_FILES.Count : Assets.LEVEL_FILES.Count) ||
				  (!hellMode && losesCount > Assets.LEVEL_FILES.Count && App.Descriptor.Mode == AppDescriptor.MODE.NORMAL))
				{
					SimpleGame.Inst.StateManager.SetNextState(new WinState());
				}
				else
				{
					SimpleGame.Inst.StateManager.SetNextState(new TestState());
				}
			}
		}
		
		public void RetryRequest()
		{
			// Counts the loss and sets this same instance as the next state.
			losesCount++;
			SimpleGame.Inst.StateManager.SetNextState(this);
		}
	}
}
