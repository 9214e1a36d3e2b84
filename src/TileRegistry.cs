/*
 * Keeps a static list of live tiles that can be looked up by grid coordinates.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public static class TileRegistry {

	private static List<TileElement> _tileList = new List<TileElement>();

	public static void Register(TileElement element)
	{
		// Duplicates are ignored, so registering twice leaves one entry.
		if(!_tileList.Contains(element))
			_tileList.Add(element);
	}

	public static void UnRegister(TileElement element)
	{
		if(_tileList.Contains(element))
			_tileList.Remove(element);
	}

	// Returns the TileElement at X and Y.
	public static TileElement FindTile(int X, int Y)
	{
		// Linear search that returns the first tile at those coordinates, or null if there is
		// none.
		return _tileList.FirstOrDefault(tile => tile.X==X && tile.Y == Y);
	}
}
