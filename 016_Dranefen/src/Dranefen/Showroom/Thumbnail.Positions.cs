using System;
using SlimDX;

namespace Dranefen.Showroom
{
	public sealed partial class Thumbnail
	{
		/// <summary>
		/// Place of the cell on the board, in the board's own space. The grid of Columns by Rows
		/// cells is centred in the thumbnails area (the board less ThumbsArea's padding); the board
		/// seen from the camera has +X on the left, so column 0 starts on the positive side, as the
		/// board's title strip does. Tiles stand in front of the board's face by ZSpacing.
		/// </summary>
		Vector3 GetPosition(Thumbnail thumbnail, int column, int row, int level)
		{
			float boardWidth = BoardCollection.BoardWidth;
			float boardHeight = BoardCollection.BoardHeight;
			Board.ThumbnailsPadding area = Board.ThumbsArea;

			float cellWidth = Board.ThumbnailWidth + Board.XSpacing;
			float cellHeight = Board.ThumbnailHeight + Board.YSpacing;
			float areaWidth = (1f - area.Horizontal) * boardWidth;
			float areaHeight = (1f - area.Vertical) * boardHeight;
			float left = boardWidth / 2f - area.Left * boardWidth - (areaWidth - Board.Columns * cellWidth) / 2f;
			float top = boardHeight / 2f - area.Top * boardHeight - (areaHeight - Board.Rows * cellHeight) / 2f;
			float face = BoardCollection.BoardDepth / 2f + Board.ZSpacing;

			switch (Board.PositioningType)
			{
				case Board.PositioningTypes.Board:
					{
						return new Vector3(left - (column + 0.5f) * cellWidth, top - (row + 0.5f) * cellHeight, face + Board.ThumbnailDepth / 2f);
					}
				case Board.PositioningTypes.Circle:
					{
						// The cells of a level go round an ellipse filling the thumbnails area,
						// the first one at the top.
						int count = Board.Columns * Board.Rows;
						double angle = 2 * Math.PI * (column + row * Board.Columns) / count;
						float radiusX = Math.Max(0f, (areaWidth - Board.ThumbnailWidth) / 2f);
						float radiusY = Math.Max(0f, (areaHeight - Board.ThumbnailHeight) / 2f);
						float centerX = boardWidth / 2f - area.Left * boardWidth - areaWidth / 2f;
						float centerY = boardHeight / 2f - area.Top * boardHeight - areaHeight / 2f;
						return new Vector3(centerX + radiusX * (float)Math.Sin(angle), centerY + radiusY * (float)Math.Cos(angle), face + Board.ThumbnailDepth / 2f);
					}
				case Board.PositioningTypes.Cards:
					{
						// Cards are twice the tile, so they overlap their neighbours; each column
						// lies a card's depth above the one before, the one it leans on.
						float depth = Board.ThumbnailDepth * 2f;
						return new Vector3(left - (column + 0.5f) * cellWidth, top - (row + 0.5f) * cellHeight, face + depth / 2f + column * depth);
					}
				default:
					{
						return new Vector3(left - (column + 0.5f) * cellWidth, top - (row + 0.5f) * cellHeight, face);
					}
			}
		}

		/// <summary>
		/// Where a tile passes through, hidden, when the page changes: Board grows the tiles out of
		/// their own cells, Circle out of the centre of the circle, Cards fade where they lie.
		/// </summary>
		Vector3 GetInitialPosition(Thumbnail thumbnail, int column, int row, int level)
		{
			switch (Board.PositioningType)
			{
				case Board.PositioningTypes.Board:
					{
						return GetPosition(thumbnail, column, row, level);
					}
				case Board.PositioningTypes.Circle:
					{
						Board.ThumbnailsPadding area = Board.ThumbsArea;
						float boardWidth = BoardCollection.BoardWidth;
						float boardHeight = BoardCollection.BoardHeight;
						float centerX = boardWidth / 2f - area.Left * boardWidth - (1f - area.Horizontal) * boardWidth / 2f;
						float centerY = boardHeight / 2f - area.Top * boardHeight - (1f - area.Vertical) * boardHeight / 2f;
						return new Vector3(centerX, centerY, BoardCollection.BoardDepth / 2f + Board.ZSpacing);
					}
				case Board.PositioningTypes.Cards:
					{
						return thumbnail.Position;
					}
				default:
					{
						return GetPosition(thumbnail, column, row, level);
					}
			}
		}
	}
}
