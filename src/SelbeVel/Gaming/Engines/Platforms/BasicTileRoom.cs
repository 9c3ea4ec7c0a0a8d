/*
 * Moves a box-shaped object through a tile grid and resolves its collisions with solid and one-way
 * tiles. SupposeMove splits a move into sub-steps no larger than a tile or than the object's box.
 * Each sub-step goes through CheckMoveInstance, which resolves the horizontal axis and then the
 * vertical one. When an axis is blocked, that axis's remaining movement is cancelled, so the
 * object slides along walls. The wall checks read the tiles under one edge line of the object's
 * horizontal rectangle (RectForH) or vertical rectangle (RectForV).
 */
using System;
using System.Collections.Generic;

using SelbeVel.Gaming.Platforms;
using SelbeVel.General;

namespace SelbeVel.Gaming.Engines.Platforms
{
	public class BasicTileRoom<OBJ, TILE_DATA, T_COLLISION_INFO> : TiledRoom2D<OBJ, TILE_DATA, T_COLLISION_INFO>
		where OBJ : IBasicBounds2D
		where TILE_DATA : struct, IBasicTile
	{
		/// <summary>
		/// When enabled, SupposeMove caps each sub-step on both axes at mForcedPresicion pixels;
		/// the default of 1 gives one-pixel steps.
		/// </summary>
		bool mUseForcedPresicion;
		int mForcedPresicion = 1;

		public BasicTileRoom( int aColumns, int aRows, int aTileWidth, int aTileHeight, TILE_DATA aDefaultValue ) : base( aColumns, aRows, aTileWidth, aTileHeight, aDefaultValue )
		{
		}

		public bool UseForcePresicion
		{
			get
			{
				return mUseForcedPresicion;
			}
			set
			{
				mUseForcedPresicion = value;
			}
		}

		/// <summary>
		/// Values below 1 are rejected because this value becomes a divisor in SupposeMove's step
		/// count.
		/// </summary>
		public int ForcedPresition
		{
			get
			{
				return mForcedPresicion;
			}
			set
			{
				if ( value < 1 )
				{
					throw new Exception( "The forced presition must be greater than zero." );
				}
				else
				{
					mForcedPresicion = value;
				}
			}
		}

		/// <summary>
		/// Detecta el choque entre el objeto y el mapa del cuarto. Debemos tomar en cuenta dos recatangulos. Estos son los rectangulos
		/// de detención horizontal y vertical del objeto, para permitir un movimiento 3D. Luego de obtener el choque, rectifica
		/// horizontal y vertical.
		/// </summary>
		/// <param name="aObj">El objeto a desplazar.</param>
		public override PhysicCollisionResult<T_COLLISION_INFO> SupposeMove( OBJ aObj, Vector2D aFrom, Vector2D aTo )
		{
      // Stays 0 when there is no movement, yet the do-while below still runs once, so the result
      // always carries DestX and DestY.
      int moveCount = 0;

			// Chekea el movimiento
			PhysicCollisionResult<T_COLLISION_INFO> res = CheckMoveInstance( aObj, aFrom, aFrom );
			// A zero-length check at the start position reports whether the object already
			// overlaps a wall; this becomes the result's Error flag.
			bool error = res.CollisionDetected;

			if ( error )
			{
				System.Console.WriteLine( "error in collision!" );
			}

			Vector2D v = ( aTo - aFrom );

			// El tamaño del tile
			int maxCHorizontal = Math.Min( TileWidth, aObj.RectForH.Width - 1 );
			// A sub-step is kept below one tile and one box extent so that no edge can jump over a
			// whole tile, e.g. a tile width of 16 with a box width of 10 gives 9.
			int maxCVertical = Math.Min( TileHeight, aObj.RectForV.Height - 1 );

			if ( mUseForcedPresicion )
			{
				if ( maxCHorizontal > mForcedPresicion )
				{
					maxCHorizontal = mForcedPresicion;
				}
				if ( maxCVertical > mForcedPresicion )
				{
					maxCVertical = mForcedPresicion;
				}
			}

      int stepHorCount = MathBasics.Ceil(Math.Abs(v.X) / maxCHorizontal);
      // For example, 30 pixels horizontally at a sub-step of 9 gives 30/9 = 3.33, which
      // MathBasics.Ceil turns into the horizontal step count; the axis needing more steps sets the
      // shared count.
      int stepVerCount = MathBasics.Ceil(Math.Abs(v.Y) / maxCVertical);
			int steps = Math.Max(stepHorCount, stepVerCount);

			if ( steps > 0 )
			{
				// Both axes share one step count, so the diagonal is followed evenly rather than
				// one axis finishing first.
				v /= steps;
				moveCount = steps;
			}

			Vector2D from = aFrom;
			PhysicCollisionResult<T_COLLISION_INFO> physicCollisionResult = default( PhysicCollisionResult<T_COLLISION_INFO> );
			bool isXCollision = false;
			bool isYCollision = false;
			Coord3D dir = Coord3D.ZERO;

			int i = 0;
			do
			{
				// Chequea el movimiento y continúa si aún no se ha llegado al destino
				physicCollisionResult = CheckMoveInstance( aObj, from, from + v );

				// La posición del objeto debe actualizarse
				from.X = physicCollisionResult.DestX;
				// Each sub-step starts from the corrected position of the previous one, not from
				// the requested path.
				from.Y = physicCollisionResult.DestY;

				// Si hay colisión, cancelamos el movimiento en una de las dimensiones
				if ( physicCollisionResult.CollisionDetected == true )
				{
					if ( physicCollisionResult.CollisionDirection.X != 0 )
					{
						isXCollision = true;
						// Zeroing the blocked axis lets the remaining sub-steps keep moving along
						// the free axis.
						v.X = 0;
						dir.X = physicCollisionResult.CollisionDirection.X;
					}
					if ( physicCollisionResult.CollisionDirection.Y != 0 )
					{
						isYCollision = true;
						v.Y = 0;
						dir.Y = physicCollisionResult.CollisionDirection.Y;
					}

					// With both axes blocked, the later sub-steps could not move, so the loop ends
					// early.
					if ( v.X == 0f && v.Y == 0f )
					{
						break;
					}
				}
				++i;
			} while ( i < moveCount );
			
			// The last sub-step's result is returned, with its direction and collision flag
			// replaced by those gathered over all sub-steps.
			physicCollisionResult.Error = error;
			physicCollisionResult.CollisionDirection = dir;
			physicCollisionResult.CollisionDetected = isXCollision || isYCollision;

			return physicCollisionResult;
		}

		protected virtual PhysicCollisionResult<T_COLLISION_INFO> CheckMoveInstance( OBJ aObj, Vector2D aFrom, Vector2D aTo )
		{
			Rectangle rh = aObj.RectForH;
			Rectangle rv = aObj.RectForV;
			PhysicCollisionResult<T_COLLISION_INFO> ret = default( PhysicCollisionResult<T_COLLISION_INFO> );

			// Integer division maps each edge to a tile column or row, e.g. with a tile width of
			// 16 and Left 2, X 10 gives column 0 and X 20 gives column 1.
			int tileXL = ( ( int )aFrom.X + rh.Left ) / TileWidth;
			int tileXR = ( ( int )aFrom.X + rh.Right ) / TileWidth;
			int tileYT = ( ( int )aFrom.Y + rv.Top ) / TileHeight;
			int tileYD = ( ( int )aFrom.Y + rv.Bottom ) / TileHeight;
			int tileXL2 = ( ( int )aTo.X + rh.Left ) / TileWidth;
			int tileXR2 = ( ( int )aTo.X + rh.Right ) / TileWidth;
			int tileYT2 = ( ( int )aTo.Y + rv.Top ) / TileHeight;
			int tileYD2 = ( ( int )aTo.Y + rv.Bottom ) / TileHeight;

			// The sign is +1, 0 or -1, depending on whether that edge enters a new column or row.
			// One-way tiles block only when it is nonzero and points against them.
			int hDirLeft = Math.Sign( tileXL2 - tileXL );
			int hDirRight = Math.Sign( tileXR2 - tileXR );
			int vDirTop = Math.Sign( tileYT2 - tileYT );
			int vDirBottom = Math.Sign( tileYD2 - tileYD );

			float x = aFrom.X;
			float y = aFrom.Y;
			// The horizontal axis is resolved first, and the vertical pass starts from the x it
			// produced.
			this.HorizontalCheck( ref x, ref y, ref ret, rh, rv, hDirLeft, hDirRight, aTo.X, aObj );
			this.VerticalCheck( ref x, ref y, ref ret, rh, rv, vDirTop, vDirBottom, aTo.Y, aObj );
			ret.DestX = x;
			ret.DestY = y;

			return ret;
		}

		/// <summary>
		/// Moves x to xDest and pushes it out of any horizontal wall. Then, with zero directions so
		/// that only fully solid tiles count, it pushes y out of any wall that the new x overlaps.
		/// </summary>
		private void HorizontalCheck( ref float x, ref float y, ref PhysicCollisionResult<T_COLLISION_INFO> ret, Rectangle rh, Rectangle rv, int hDirLeft, int hDirRight, float xDest, OBJ aObj )
		{
			x = xDest;
			int hWall = this.CheckHWalls( aObj, ( int )x, ( int )y, hDirLeft, hDirRight );
			if ( hWall != 0 )
			{
				ret.CollisionDetected = true;
				if ( hWall == -1 )
				{
					// Puts the left edge at the start of the next tile column, e.g. with a tile
					// width of 16, Left 2 and xDest 13: (15/16+1)*16-2 = 14.
					x = ( ( ( int )xDest + rh.Left ) / TileWidth + 1 ) * TileWidth - aObj.RectForH.Left;
					// When the snap would not move x rightward past xDest, the move is kept and no
					// left collision direction is recorded.
					if ( x <= xDest )
					{
						x = xDest;
					}
					else
					{
						ret.CollisionDirection = new Coord3D( -1, ret.CollisionDirection.Y, ret.CollisionDirection.Z );
					}
				}
				else
				{
					// Puts the right edge one pixel before the tile column it entered, e.g. with a
					// tile width of 16, Right 12 and xDest 10: 22/16*16-12-1 = 3.
					x = ( ( int )xDest + rh.Right ) / TileWidth * TileWidth - aObj.RectForH.Right - 1;
					if ( x >= xDest )
					{
						x = xDest;
					}
					else
					{
						ret.CollisionDirection = new Coord3D( 1, ret.CollisionDirection.Y, ret.CollisionDirection.Z );
					}
				}
			}
			int vWall = this.CheckVWalls( aObj, ( int )x, ( int )y, 0, 0 );
			if ( vWall != 0 )
			{
				ret.CollisionDetected = true;
				if ( vWall == -1 )
				{
					y = ( ( ( int )y + rv.Top ) / TileHeight + 1 ) * TileHeight - aObj.RectForV.Top;
					ret.CollisionDirection = new Coord3D( ret.CollisionDirection.X, -1, ret.CollisionDirection.Z );
				}
				else
				{
					y = ( ( int )y + rv.Bottom ) / TileHeight * TileHeight - aObj.RectForV.Bottom - 1;
					ret.CollisionDirection = new Coord3D( ret.CollisionDirection.X, 1, ret.CollisionDirection.Z );
				}
			}
		}

		/// <summary>
		/// The same scheme as HorizontalCheck with the axes swapped: y is resolved against vertical
		/// walls using the movement directions, then x is pushed out of solid tiles only.
		/// </summary>
		private void VerticalCheck( ref float x, ref float y, ref PhysicCollisionResult<T_COLLISION_INFO> ret, Rectangle rh, Rectangle rv, int vDirTop, int vDirBottom, float yDest, OBJ aObj )
		{
			y = yDest;
			int vWall = this.CheckVWalls( aObj, ( int )x, ( int )y, vDirTop, vDirBottom );
			if ( vWall != 0 )
			{
				ret.CollisionDetected = true;
				if ( vWall == -1 )
				{
					y = ( ( ( int )yDest + rv.Top ) / TileHeight + 1 ) * TileHeight - aObj.RectForV.Top;
					if ( y <= yDest )
					{
						y = yDest;
					}
					else
					{
						ret.CollisionDirection = new Coord3D( ret.CollisionDirection.X, -1, ret.CollisionDirection.Z );
					}
				}
				else
				{
					y = ( ( int )yDest + rv.Bottom ) / TileHeight * TileHeight - aObj.RectForV.Bottom - 1;
					if ( y >= yDest )
					{
						y = yDest;
					}
					else
					{
						ret.CollisionDirection = new Coord3D( ret.CollisionDirection.X, 1, ret.CollisionDirection.Z );
					}
				}
			}
			int hWall = this.CheckHWalls( aObj, ( int )x, ( int )y, 0, 0 );
			if ( hWall != 0 )
			{
				ret.CollisionDetected = true;
				if ( hWall == -1 )
				{
          x = ( ( ( int )x + rh.Left ) / TileWidth + 1 ) * TileWidth - aObj.RectForH.Left;
					ret.CollisionDirection = new Coord3D( -1, ret.CollisionDirection.Y, ret.CollisionDirection.Z );
				}
				else
				{
          x = ( ( int )x + rh.Right ) / TileWidth * TileWidth - aObj.RectForH.Right - 1;
					ret.CollisionDirection = new Coord3D( 1, ret.CollisionDirection.Y, ret.CollisionDirection.Z );
				}
			}
		}

		/// <summary>
		/// Returns -1 for a wall at the left edge and 1 for one at the right edge. Left is tested
		/// first, so it wins when both sides hit.
		/// </summary>
		private int CheckHWalls( OBJ aObj, int aX, int aY, int hDirLeft, int hDirRight )
		{
			if ( this.IsHWallInSolidTile( hDirLeft, -1, aX + aObj.RectForH.Left, aY + aObj.RectForH.Top, aY + aObj.RectForH.Bottom ) )
			{
				return -1;
			}
			if ( this.IsHWallInSolidTile( hDirRight, 1, aX + aObj.RectForH.Right, aY + aObj.RectForH.Top, aY + aObj.RectForH.Bottom ) )
			{
				return 1;
			}
			return 0;
		}

		private int CheckVWalls( OBJ aObj, int aX, int aY, int vDirTop, int vDirBottom )
		{
			if ( this.IsVWallInSolidTile( vDirTop, -1, aY + aObj.RectForV.Top, aX + aObj.RectForV.Left, aX + aObj.RectForV.Right ) )
			{
				return -1;
			}
			if ( this.IsVWallInSolidTile( vDirBottom, 1, aY + aObj.RectForV.Bottom, aX + aObj.RectForV.Left, aX + aObj.RectForV.Right ) )
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Blocks on any fully solid tile on the edge line. A tile solid from the right blocks only
		/// a left edge moving left into a new column, and a tile solid from the left blocks only a
		/// right edge moving right.
		/// </summary>
		private bool IsHWallInSolidTile( int aTileDir, int aSide, int aX, int aTop, int aDown )
		{
			IEnumerable<TILE_DATA> tiles = this.GetTilesAtVLine( aX, aTop, aDown );
			return Helper.EnumerableContainsAny( tiles, IsTileSolid ) || ( aTileDir == -1 && aSide == -1 && Helper.EnumerableContainsAny( tiles, IsTileSolidFromRight ) ) || ( aTileDir == 1 && aSide == 1 && Helper.EnumerableContainsAny( tiles, IsTileSolidFromLeft ) );
		}

		private bool IsVWallInSolidTile( int aTileDir, int aSide, int aY, int aLeft, int aRight )
		{
			IEnumerable<TILE_DATA> tiles = this.GetTilesAtHLine( aY, aLeft, aRight );
			return Helper.EnumerableContainsAny( tiles, IsTileSolid ) || ( aTileDir == -1 && aSide == -1 && Helper.EnumerableContainsAny( tiles, IsTileSolidFromDown ) ) || ( aTileDir == 1 && aSide == 1 && Helper.EnumerableContainsAny( tiles, IsTileSolidFromUp ) );
		}

		/// <summary>
		/// Samples points from aPosition across a width and height covering both rectangles,
		/// stepping by tile size and always adding the far edge, e.g. a width of 20 with a tile
		/// width of 16 gives x offsets 0, 16, 20. The same tile may be yielded more than once.
		/// </summary>
		public override IEnumerable<TILE_DATA> GetAt( OBJ aObj, Vector2D aPosition )
		{
			int eX = Math.Min( aObj.RectForH.Left, aObj.RectForV.Left );
			int eY = Math.Min( aObj.RectForH.Top, aObj.RectForV.Top );
			int width = Math.Max( aObj.RectForH.Right, aObj.RectForV.Right ) - eX;
			int height = Math.Max( aObj.RectForH.Bottom, aObj.RectForV.Bottom ) - eY;
			eY = 0;
			while ( eY < height )
			{
				eX = 0;
				while ( eX < width )
				{
					yield return GetAt( new Vector2D( aPosition.X + eX, aPosition.Y + eY ) );
					eX += TileWidth;
				}
				if ( eX >= width )
				{
					eX = width;
					yield return GetAt( new Vector2D( aPosition.X + eX, aPosition.Y + eY ) );
				}
				eY += TileHeight;
			}
			if ( eY >= height )
			{
				eY = height;
				eX = 0;
				while ( eX < width )
				{
					yield return GetAt( new Vector2D( aPosition.X + eX, aPosition.Y + eY ) );
					eX += TileWidth;
				}
				if ( eX >= width )
				{
					eX = width;
					yield return GetAt( new Vector2D( aPosition.X + eX, aPosition.Y + eY ) );
				}
			}
		}

		public override IEnumerable<TILE_DATA> GetAt( OBJ aObj, Vector3D aPosition )
		{
			// The Z component is dropped, and the lookup is done in 2D.
			return GetAt( aObj, new Vector2D( aPosition.X, aPosition.Y ) );
		}

		private bool IsTileSolid( TILE_DATA aTile )
		{
			return aTile.IsSolid;
		}

		private bool IsTileSolidFromLeft( TILE_DATA aTile )
		{
			return aTile.IsSolidFromLeft;
		}

		private bool IsTileSolidFromRight( TILE_DATA aTile )
		{
			return aTile.IsSolidFromRight;
		}

		private bool IsTileSolidFromUp( TILE_DATA aTile )
		{
			return aTile.IsSolidFromUp;
		}

		private bool IsTileSolidFromDown( TILE_DATA aTile )
		{
			return aTile.IsSolidFromDown;
		}
	}
}
