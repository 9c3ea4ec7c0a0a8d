/*
 * Steps through an animation's frames according to elapsed time and raises events on frame change,
 * on the end of the animation and on loop wrap. SetAnim or SetAnimAndPlay load an animation and
 * reset it to frame 0, while ChangeAnim swaps it but keeps the current frame index. Update
 * advances the frame only while playing. The frame duration is the frame's Duration multiplied by
 * 1/Fps, and the leftover time is carried into the next update.
 */
using System;

using SelbeVel.Gaming.General;

namespace SelbeVel.Graphics.Animation
{
	public class Animator<T_ANIMATION, T_FRAME> : IUpdateable, IDisposable
		where T_ANIMATION : Animation<T_FRAME>
		where T_FRAME : IFrame
	{
		bool mSkipFrames = true;
		T_ANIMATION mAnim;
		T_FRAME mCurrentFrame;
		float mTimeScale = 1f;
		/// <summary>
		/// Snapshot taken at the start of each Update, so IsNewFrame reports whether that Update
		/// changed the frame.
		/// </summary>
		int mPrevFrameIndex;
		int mFrameIndex;
		int mMaxFrame;
		bool mLoop;
		int mLoopIndex;
		float mFrameRate;
		float mFrameDuration;
		float mTime;
		float mTotalTime;
		bool mPlaying;
		bool mIsEnd;

		public T_ANIMATION Animation
		{
			get
			{
				return mAnim;
			}
		}

		public T_FRAME CurrentFrame
		{
			get
			{
				return mCurrentFrame;
			}
		}

		public int FrameIndex
		{
			get
			{
				return mFrameIndex;
			}
		}

		public bool FrameSkipEnabled
		{
			get
			{
				return mSkipFrames;
			}
			set
			{
				mSkipFrames = value;
			}
		}

		public bool IsPlaying
		{
			get
			{
				return mPlaying;
			}
		}

		public bool IsEndOfPlaying
		{
			get
			{
				return mIsEnd;
			}
		}

		public void SetAnimAndPlay( T_ANIMATION aAnim )
		{
			SetAnim( aAnim );
			Play();
		}

		/// <summary>
		/// Restarts the current animation from frame 0 without reloading its Fps or loop settings.
		/// </summary>
		public void Play()
		{
			mTime = 0f;
			mTotalTime = 0f;
			if ( mAnim != null && mAnim.Frames.Length > 0 )
			{
				SetFrame( 0 );
			}
			mPlaying = true;
		}

		public void Stop()
		{
			mPlaying = false;			
		}

		public void SetAnim( T_ANIMATION aAnim )
		{
			mAnim = aAnim;
			// Setting -1 makes the SetFrame(0) that follows count as a change and raise
			// OnFrameChanged.
			mPrevFrameIndex = -1;
			mFrameIndex = -1;
			mTime = 0f;
			mTotalTime = 0f;

			if ( mAnim != null )
			{
				SetAnimProperties();

				if ( mAnim.Frames.Length > 0 )
				{
					SetFrame( 0 );
				}
			}
		}

		public void ChangeAnim( T_ANIMATION aAnim )
		{
			// Passing the same animation again is a no-op and leaves timing and frame untouched.
			if ( mAnim == aAnim )
			{
				return;
			}

			mAnim = aAnim;
			int oldFrameIndex = mFrameIndex;
			mPrevFrameIndex = -1;
			mFrameIndex = -1;
			if ( mAnim == null )
			{
				return;
			}
			SetAnimProperties();
			// The current frame index is kept when switching animations, clamped to the frames
			// of the new one. Only SetAnim resets to frame 0.
			int frameIndex = Math.Max( Math.Min( oldFrameIndex, mMaxFrame ), 0 );
			if ( mMaxFrame >= 0 )
			{
				SetFrame( frameIndex );
			}
		}

		public void SetFrameIndex( int aFrameIndex )
		{
			SetFrame( aFrameIndex );
		}

		private void SetFrameProperties()
		{
			// For example, a Duration of 2 at 10 fps gives 0.2 seconds.
			mFrameDuration = mAnim.Frames[ mFrameIndex ].Duration * mFrameRate;
			mCurrentFrame = GetCurrentFrameByIndex();
		}

		/// <summary>
		/// Must run before any SetFrame, because the frame duration depends on mFrameRate.
		/// </summary>
		private void SetAnimProperties()
		{
			mFrameRate = 1f / mAnim.Fps;
			mMaxFrame = mAnim.Frames.Length - 1;

			// A negative LoopIndex means play once. Otherwise, after the last frame playback jumps
			// back to LoopIndex, e.g. with 5 frames and LoopIndex 2 it plays 0–4, then 2–4
			// repeatedly.
			if ( mAnim.LoopIndex >= 0 )
			{
				mLoop = true;
				mLoopIndex = mAnim.LoopIndex;
			}
			else
			{
				mLoop = false;
				mLoopIndex = 0;
			}
		}

		public void Update( float aDt )
		{
			mPrevFrameIndex = mFrameIndex;

			if ( mAnim == null || mAnim.Frames.Length == 0 || !mPlaying )
			{
				mIsEnd = true;
				return;
			}

			float seconds = aDt * mTimeScale;
			mTotalTime += seconds;
			mTime += seconds;

			if ( mTimeScale > 0f )
			{
				// With frame skipping, one large time step can pass several frames; without it, at
				// most one frame advances per Update and the extra time stays in mTime.
				if ( mSkipFrames )
				{
					while ( mTime > mFrameDuration )
					{
						mTime -= mFrameDuration;
						IncreaseFrame();
					}
				}
				else if ( mTime > mFrameDuration )
				{
					mTime -= mFrameDuration;
					IncreaseFrame();
				}
			}
			else
			{
				if ( mSkipFrames )
				{
					while ( mTime < 0f )
					{
						mTime += mFrameDuration;
						DecreaseFrame();
					}
				}
				else if ( mTime < 0f )
				{
					mTime += mFrameRate;
					DecreaseFrame();
				}
			}
		}

		public virtual void Dispose()
		{
			// Removing all subscribers keeps this animator from holding references to its
			// listeners.
			OnFrameChanged = null;
			OnAnimEnd = null;
			OnAnimLoopArrived = null;
			mAnim = default( T_ANIMATION );
		}

		private void IncreaseFrame()
		{
			if ( mFrameIndex >= mMaxFrame )
			{
				if ( mLoop )
				{
					SetFrame( mLoopIndex );
					if ( OnAnimLoopArrived != null )
					{
						OnAnimLoopArrived();
					}
				}
				else
				{
					SetFrame( mMaxFrame );
					// Set after SetFrame because SetFrame clears mIsEnd. Staying on the last index
					// raises no OnFrameChanged event.
					mIsEnd = true;
					if ( OnAnimEnd != null )
					{
						OnAnimEnd();
					}
				}
				return;
			}

			SetFrame( mFrameIndex + 1 );
		}

		private void DecreaseFrame()
		{
			if ( mFrameIndex < 1 )
			{
				if ( mLoop )
				{
					SetFrame( mMaxFrame );
					if ( OnAnimLoopArrived != null )
					{
						OnAnimLoopArrived();
					}
				}
				else
				{
					SetFrame( 0 );
					mIsEnd = true;
					if ( OnAnimEnd != null )
					{
						OnAnimEnd();
					}
				}
				return;
			}

			SetFrame( mFrameIndex - 1 );

			if ( OnFrameChanged != null )
			{
				OnFrameChanged( mFrameIndex, GetCurrentFrameByIndex() );
			}
		}

		/// <summary>
		/// Frame events are raised only when the index actually changes.
		/// </summary>
		private void SetFrame( int aFrameIndex )
		{
			mIsEnd = false;
			int oldFrameIndex = mFrameIndex;
			mFrameIndex = aFrameIndex;
			SetFrameProperties();
			if ( oldFrameIndex != mFrameIndex )
			{
				GenerateNewFrameEvents();
			}
		}

		protected virtual void GenerateNewFrameEvents()
		{
			if ( OnFrameChanged != null )
			{
				OnFrameChanged( mFrameIndex, GetCurrentFrameByIndex() );
			}
		}

		public bool IsNewFrame()
		{
			return mAnim != null && mPrevFrameIndex != mFrameIndex;
		}

		private T_FRAME GetCurrentFrameByIndex()
		{
			if ( mAnim == null )
			{
				return default( T_FRAME );
			}
			return mAnim.Frames[ mFrameIndex ];
		}

		public T_FRAME GetFrameByIndex( int aFrameIndex )
		{
			if ( mAnim == null )
			{
				return default( T_FRAME );
			}
			// An index past the last frame returns the default frame instead of throwing.
			if ( mAnim.Frames.Length <= aFrameIndex )
			{
				return default( T_FRAME );
			}
			return mAnim.Frames[ aFrameIndex ];
		}				

		public float GetTotalTime()
		{
			return mTotalTime;
		}

		public event FrameChanged OnFrameChanged;

		public event AnimEnd OnAnimEnd;

		public event AnimLoopArrived OnAnimLoopArrived;
		
		public delegate void FrameChanged( int aFrameIndex, T_FRAME aFrame );
		public delegate void AnimEnd();
		public delegate void AnimLoopArrived();
	}
}
