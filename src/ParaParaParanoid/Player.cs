/*
 * Drives the player character of a tile platformer. Each Update reads input, advances two one-axis
 * particles (mParticle for horizontal position, mJumpParticle for vertical position, with Y
 * growing downward), clips the move against the tile room, then runs a small state machine.
 * SetState enters a state: it sets the move, jump and turn permissions that Update reads, and
 * plays that state's animation, sounds and effects. UpdateState picks transitions from animation
 * end, floor contact and vertical speed. Damage tiles and after-image contacts lead to DYING, and
 * the stage is asked to retry or to declare a win.
 */
using System;
using System.Linq;
using SelbeVel.General;
using SelbeVel.Graphics;
using SelbeVel.Gaming.Physic;
using SelbeVel.Gaming.Engines.Platforms;
using SelbeVel.Gaming.Systems.Particles;

using SelbeVel.Graphics.Animation;
using SelbeVel.Gaming.Generic;


namespace ParaParaParanoid
{
    public class Player : IBasicBounds2D
    {
        public const int HALF_WIDTH = 4;
        public const int HEIGHT = 14;


        /// <summary>
        /// SPAWN is the starting state and DYING ends in a retry request to the stage.
        /// </summary>
        public enum PLAYER_STATE { STAND, WALKING, PRE_JUMP, AIR, LAND, DYING, SPAWN }

        /// <summary>
        /// Room used for every collision query and tile lookup.
        /// </summary>
        private BasicTileRoom<IBasicBounds2D, Tile, uint> mTileRoomRef;

        /// <summary>
        /// mParticle carries the horizontal position and speed; mJumpParticle carries the vertical
        /// ones in its X and Vel, which is why Y returns mJumpParticle.X.
        /// </summary>
        UnidimensionalParticle mParticle = new UnidimensionalParticle();
        UnidimensionalParticle mJumpParticle = new UnidimensionalParticle();
        IGameStage mStage;

        /// <summary>
        /// Changed in SetState, after its switch, so the switch cases still see the previous state.
        /// </summary>
        PLAYER_STATE mState;
        float mStateTime;

        /// <summary>
        /// Permission flags written per state by SetState and read by Update.
        /// </summary>
        bool mCanDisplace;
        bool mCanJump;
        bool mCanTurnFace;
        /// <summary>
        /// Facing, 1 or -1, passed to drawing and after-images.
        /// </summary>
        int mDir;

        /// <summary>
        /// Passed unchanged to every after-image.
        /// </summary>
        int mShadowCount;
        float mShadowFrequency;


        /// <summary>
        /// Box relative to the position: x from -4 to 4 and y from -14 to 0, so the position is the
        /// bottom centre (the feet); RectForV uses the same box.
        /// </summary>
        SelbeVel.General.Rectangle mRectForH = new SelbeVel.General.Rectangle(-HALF_WIDTH, -HEIGHT, HALF_WIDTH * 2, HEIGHT);

        SelbeVel.General.Rectangle mRectForV = new SelbeVel.General.Rectangle(-HALF_WIDTH, -HEIGHT, HALF_WIDTH * 2, HEIGHT);

        CharAnimator mCharacterAnimator = new CharAnimator();


        public Player(BasicTileRoom<IBasicBounds2D, Tile, uint> aTileRoomRef, IGameStage aStage, Coord2D aStartPos, int aShadowCount, float aShadowFrequency)
        {
            mTileRoomRef = aTileRoomRef;

            // Constant force on the vertical particle; jumps set a negative velocity against it,
            // and DYING sets it to 0.
            mJumpParticle.Force = 320;
            // Replaced on the first Update by 800 or 0 depending on floor contact.
            mParticle.Friction = 400;

            mStage = aStage;
            // SPAWN blocks all input until its animation ends, when UpdateState switches to STAND.
            SetState(PLAYER_STATE.SPAWN);

            mDir = 1;
            mParticle.X = aStartPos.X;
            mJumpParticle.X = aStartPos.Y;

            mShadowCount = aShadowCount;
            mShadowFrequency = aShadowFrequency;
        }

        public void Update(float aDelta)
        {
            // Position before movement; both the floor probe and the final SupposeMove start from
            // here.
            Vector2D originalPos = new Vector2D(mParticle.X, mJumpParticle.X);
            // Probes a 1 px move downward; a collision means the player stands on something this
            // frame.
            var supposeResultDown = mTileRoomRef.SupposeMove(this, originalPos, originalPos + Vector2D.Down);
            bool snapToFloor = supposeResultDown.CollisionDetected;

            // The tile 8 px above the feet scales this frame's time for the animator and both
            // particles; e.g. a VelValue of 0.5 halves this frame's movement.
            Tile bodyTile = mTileRoomRef.GetAt(new Vector2D(X, Y - 8));
            if (bodyTile.IsSpeedTile)
            {
                aDelta *= bodyTile.VelValue;
            }

            mCharacterAnimator.Update(aDelta);

            // Probes 1 px below both bottom corners, so a jump tile under either foot counts.
            Tile leftFootTile = mTileRoomRef.GetAt(new Vector2D(X - HALF_WIDTH, Y + 1));
            bool canJumpWall = leftFootTile.IsJump || mTileRoomRef.GetAt(new Vector2D(X + HALF_WIDTH, Y + 1)).IsJump;

            // Added once per Update, not scaled by aDelta: from rest on the ground four frames
            // reach the 120 cap (30, 60, 90, 120); in the air it takes twelve.
            float displaceForce = snapToFloor ? 30f : 10;
            float maxVel = 120;

            if (mCanDisplace)
            {
                // With both directions held, the left and right steps cancel before clamping, e.g.
                // 0 - 30 + 30 = 0 on the ground.
                if (Keyboard.IsDown(Key.Left) || Joypad.IsHDirDown(0, 0, -1))
                {
                    mParticle.Vel -= displaceForce;
                    if (mParticle.Vel < -maxVel)
                        mParticle.Vel = -maxVel;
                }

                if (Keyboard.IsDown(Key.Right) || Joypad.IsHDirDown(0, 0, 1))
                {
                    mParticle.Vel += displaceForce;
                    if (mParticle.Vel > maxVel)
                        mParticle.Vel = maxVel;
                }
            }

            // Left takes priority when both directions are held.
            if (mCanTurnFace)
            {
                if (Keyboard.IsDown(Key.Left) || Joypad.IsHDirDown(0, 0, -1))
                {
                    mDir = -1;
                }
                else if (Keyboard.IsDown(Key.Right) || Joypad.IsHDirDown(0, 0, 1))
                {
                    mDir = 1;
                } 
            }


            // A jump tile under a foot launches as soon as jumping is allowed, with no key press;
            // -480 is far stronger than the -180 of a normal jump.
            if (mCanJump)
            {
                if (canJumpWall)
                {
                    mJumpParticle.Vel = -480;
                    Assets.SND_JUMP.Play();
                    SetState(PLAYER_STATE.AIR);
                }
                else if (Keyboard.IsPressed(Key.Space) || Keyboard.IsPressed(Key.Up) || Joypad.IsPressed(0,0))
                {
                    // A key jump needs floor contact and only enters PRE_JUMP; the upward velocity
                    // is applied when that animation ends.
                    if (snapToFloor)
                    {
                        SetState(PLAYER_STATE.PRE_JUMP);
                        
                    }
                }
            }

            // High friction on the ground stops sliding, and none in the air keeps horizontal
            // momentum.
            if(snapToFloor)
            {
                mParticle.Friction = 800;
            }
            else
            {
                mParticle.Friction = 0;
            }
            

            // Both particles advance freely first; the tile room clips the result next.
            mParticle.Update(aDelta);
            mJumpParticle.Update(aDelta);

            Vector2D destination = new Vector2D(mParticle.X, mJumpParticle.X);
            // SupposeMove returns the furthest allowed position, and writing it back keeps the
            // player out of solid tiles.
            var supposeResult = mTileRoomRef.SupposeMove(this, originalPos, destination);

            mParticle.X = supposeResult.DestX;
            mJumpParticle.X = supposeResult.DestY;

            if (supposeResult.CollisionDetected)
            {
                Coord3D collisionDirection = supposeResult.CollisionDirection;
                // Any vertical hit, floor or ceiling, stops vertical speed.
                if (collisionDirection.Y != 0)
                {
                    mJumpParticle.Vel = 0;
                }

                // Horizontal speed is cleared only when the hit is on the side being moved toward,
                // e.g. Vel 50 with direction X 1 stops, while Vel -50 keeps going.
                if (Math.Sign(supposeResult.CollisionDirection.X) == Math.Sign(mParticle.Vel))
                {
                    mParticle.Vel = 0;
                }
            }


            // The damage tile is sampled at the feet after the move; the guard avoids
            // re-requesting DYING every frame.
            if (mState != PLAYER_STATE.DYING)
            {
                if (mTileRoomRef.GetAt(new Vector2D(X, Y)).IsDamage)
                {
                    SetState(PLAYER_STATE.DYING);
                }
            }

            // Runs after collision, so transitions see the clipped position and cleared
            // velocities, but with the floor flag taken before the move.
            UpdateState(snapToFloor);

            ScreenConsole.Inst.WatchField("PLAYER POS", ((int)mParticle.X) + ", " + ((int)mJumpParticle.X));
            ScreenConsole.Inst.WatchField("PLAYER VEL Y", mJumpParticle.Vel);

                // One after-image per Update, holding the current frame and facing.
                mStage.AddAfterImage(new AfterImage(new Vector2D(mParticle.X, mJumpParticle.X), mCharacterAnimator.CurrentFrame, mDir, mShadowCount, mShadowFrequency));

        }

        /// <summary>
        /// Sets the permissions and one-shot effects of the new state, then records it and resets
        /// mStateTime.
        /// </summary>
        void SetState(PLAYER_STATE aState)
        {
            switch (aState)
            {
                case PLAYER_STATE.STAND:
                    mCanDisplace = true;
                    mCanJump = true;
                    mCanTurnFace = true;

                    mCharacterAnimator.SetAnimAndPlay(Assets.PLAYER_ANIMS.GetAnim("stand"));
                    break;

                case PLAYER_STATE.WALKING:
                    mCanDisplace = true;
                    mCanJump = true;
                    mCanTurnFace = true;


                    mCharacterAnimator.SetAnimAndPlay(Assets.PLAYER_ANIMS.GetAnim("walk"));
                    break;

                case PLAYER_STATE.PRE_JUMP:
                    mCanDisplace = false;
                    mCanJump = false;
                    mCanTurnFace = true;

                    mCharacterAnimator.SetAnimAndPlay(Assets.PLAYER_ANIMS.GetAnim("pre_jump"));
                    break;

                case PLAYER_STATE.AIR:
                    mCanDisplace = true;
                    mCanJump = false;
                    mCanTurnFace = true;

                    // The animation is chosen by vertical direction on entry: rising gives jump,
                    // and otherwise (e.g. walking off a ledge) it is fall.
                    if(mJumpParticle.Vel < 0)
                        mCharacterAnimator.SetAnimAndPlay(Assets.PLAYER_ANIMS.GetAnim("jump"));
                    else
                        mCharacterAnimator.SetAnimAndPlay(Assets.PLAYER_ANIMS.GetAnim("fall"));
                    break;

                // Landing locks movement and turning until its animation ends.
                case PLAYER_STATE.LAND:
                    mCanDisplace = false;
                    mCanJump = true;
                    mCanTurnFace = false;

                    // Cuts horizontal speed on touchdown, e.g. 120 becomes 72.
                    mParticle.Vel *= 0.6f;

                    Assets.SND_STEP.Play();
                    mCharacterAnimator.SetAnimAndPlay(Assets.PLAYER_ANIMS.GetAnim("land"));

                    mStage.AddEmitter(new TinyEmitter(Assets.DUST_EFFECT, new Vector3D(X - HALF_WIDTH, Y, 0), 0));
                    mStage.AddEmitter(new TinyEmitter(Assets.DUST_EFFECT, new Vector3D(X + HALF_WIDTH, Y, 0), 0));

                    break;

                case PLAYER_STATE.DYING:
                    mCanDisplace = false;
                    mCanJump = false;
                    mCanTurnFace = false;

                    
                    // mState still holds the previous state here, so repeated DYING requests
                    // (damage tile and after-image in the same frame) start the animation, pause
                    // and sound only once.
                    if (mState != PLAYER_STATE.DYING)
                    {
                        mCharacterAnimator.SetAnimAndPlay(Assets.PLAYER_ANIMS.GetAnim("dying"));
                        mStage.SetPauseTime(0.25f);

                        mParticle.Vel = 0;
                        mJumpParticle.Vel = 0;
                        // With force and both velocities at zero the body stays in place during
                        // the animation.
                        mJumpParticle.Force = 0;

                        Assets.SND_DYING.Play();
                    }
                    break;

                case PLAYER_STATE.SPAWN:
                    mCanDisplace = false;
                    mCanJump = false;
                    mCanTurnFace = false;

                    mCharacterAnimator.SetAnimAndPlay(Assets.PLAYER_ANIMS.GetAnim("spawn"));
                    Assets.SND_SPAWN.Play();
                    break;
            }


            mState = aState;
            mStateTime = 0;
        }

        /// <summary>
        /// Each branch that changes state returns at once, so a state is handled at most once per
        /// call.
        /// </summary>
        void UpdateState(bool aSnapToFloor)
        {
            switch (mState)
            {
                case PLAYER_STATE.STAND: 
                    if (!aSnapToFloor)
                    { 
                        SetState(PLAYER_STATE.AIR);
                        return;
                    }
                    else
                    {
                        // Inside STAND the walk and stand animations swap at speed 1 without
                        // changing state; the current-animation check avoids restarting one that
                        // is already playing.
                        if(Math.Abs(mParticle.Vel) >= 1f && mCharacterAnimator.Animation == Assets.PLAYER_ANIMS.GetAnim("stand"))
                        {
                            mCharacterAnimator.SetAnimAndPlay(Assets.PLAYER_ANIMS.GetAnim("walk"));
                        }
                        else if (Math.Abs(mParticle.Vel) < 1f && mCharacterAnimator.Animation == Assets.PLAYER_ANIMS.GetAnim("walk"))
                        {
                            mCharacterAnimator.SetAnimAndPlay(Assets.PLAYER_ANIMS.GetAnim("stand"));
                        }

                        // Footstep sound on animation frames flagged "PlaySound".
                        if (mCharacterAnimator.IsNewFrame() && mCharacterAnimator.CurrentFrame.Flags.Contains("PlaySound"))
                        {
                            Assets.SND_STEP.Play();
                        }
                    }

                    break;

                case PLAYER_STATE.AIR:
                    // Past a downward speed of 60 the fall animation replaces the jump one.
                    if (mJumpParticle.Vel > 60 && mCharacterAnimator.Animation != Assets.PLAYER_ANIMS.GetAnim("fall"))
                    {
                        mCharacterAnimator.SetAnimAndPlay(Assets.PLAYER_ANIMS.GetAnim("fall"));
                    }

                    // Landing needs downward speed, so the first frames of a jump, still touching
                    // the floor, are not taken as a landing.
                    if (mJumpParticle.Vel > 0)
                    {
                        if (aSnapToFloor)
                        {
                            SetState(PLAYER_STATE.LAND);
                            return;
                        }
                    }

                    break;


                // Both wait for their animation to finish, then return control through STAND.
                case PLAYER_STATE.SPAWN:
                case PLAYER_STATE.LAND:

                    if (mCharacterAnimator.IsEndOfPlaying)
                    {
                        SetState(PLAYER_STATE.STAND);
                        return;
                    }
                    break;

                case PLAYER_STATE.PRE_JUMP:
                    if (mCharacterAnimator.IsEndOfPlaying)
                    {
                        Assets.SND_JUMP.Play();
                        // Set before SetState(AIR) so that it sees a negative speed and picks the
                        // jump animation.
                        mJumpParticle.Vel = -180;

                        SetState(PLAYER_STATE.AIR);
                        // Dust at both feet, thrown upward.
                        mStage.AddEmitter(new TinyEmitter(Assets.DUST_EFFECT, new Vector3D(X - HALF_WIDTH, Y, 0), 0) { Vel = new Vector3D(0, -160, 0) });
                        mStage.AddEmitter(new TinyEmitter(Assets.DUST_EFFECT, new Vector3D(X + HALF_WIDTH, Y, 0), 0) { Vel = new Vector3D(0, -160, 0) });
                        return;
                    }
                    break;

                case PLAYER_STATE.DYING:
                    if (mCharacterAnimator.IsEndOfPlaying)
                    {
                        // The stage handles the retry; the player stays in DYING.
                        mStage.RetryRequest();
                    }
                    break;

            }
        }

        /// <summary>
        /// Position minus camera gives screen coordinates, and mDir is passed to DrawSingle with
        /// the frame.
        /// </summary>
        public void Draw(Painter g, int aCameraX, int aCameraY)
        {
            mCharacterAnimator.CurrentFrame.DrawSingle(g, (int)(mParticle.X - aCameraX), (int)(mJumpParticle.X - aCameraY), mDir, 1, "Character", Assets.PLAYER_IMAGES);
        }

        public SelbeVel.General.Rectangle RectForH
        {
            get 
            { 
                return mRectForH; 
            }
        }

        public SelbeVel.General.Rectangle RectForV
        {
            get 
            { 
                return mRectForV; 
            }
        }


        /// <summary>
        /// X and Y expose the feet position used by the tile lookups above.
        /// </summary>
        public float X
        {
            get 
            { 
                return mParticle.X; 
            }
        }

        public float Y 
        {
            get
            {
                return mJumpParticle.X;
            }
        }


        /// <summary>
        /// Contact means within 4 px horizontally and 7 px vertically of the after-image, e.g. dx 3
        /// with dy 8 misses.
        /// </summary>
        public void CheckCollisionWithAfterImage(AfterImage aAfterImage, bool aAllObjectives)
        {
            Vector2D pos = aAfterImage.Pos;
            if(Math.Abs(X - pos.X) > 4 || Math.Abs(Y - pos.Y) > 7)
            {
                return;
            }

            // A good after-image wins only when all objectives are met and the player is not
            // dying; any other contact, including a good one too early, kills.
            if (aAfterImage.IsGood && aAllObjectives)
            {
                if (mState != PLAYER_STATE.DYING)
                {
                    mStage.WinRequest();
                }
            }
            else
            {
                SetState(PLAYER_STATE.DYING);
            }
        }
    }
}
