/*
 * Shared enumerations for the map editor: tile collision kinds, layer kinds, tile part and tile
 * kinds, plus the facing directions and direction counts used by directional animations. Only the
 * values are defined here; the code that uses them gives them meaning.
 */
using System;

namespace CreativeSpore.RpgMapEditor
{
    #region MAP TILE EDITOR USE ONLY

    public enum eTileCollisionType
    {
        EMPTY = -1,
        PASSABLE = 0,
        BLOCK = 1,
        WALL = 2,
        FENCE = 3,
        OVERLAY = 4,
        /// <summary>
        /// _SIZE is one past the last real value (4 + 1 = 5), so it can size arrays indexed by
        /// collision type; EMPTY at -1 lies outside that range.
        /// </summary>
        _SIZE = OVERLAY + 1,
    }

    public enum eLayerType
    {
        Ground,
        Overlay,
        Objects,
        FogOfWar,
    }

    public enum eTilePartType
    {
        INT_CORNER,
        EXT_CORNER,
        INTERIOR,
        H_SIDE,
        V_SIDE,
    };

    [Obsolete("This has been deprecated after adding multiple layer support!")]
    public enum eTileLayer
    {
        GROUND,
        GROUND_OVERLAY,
        OVERLAY
    };

    public enum eTileType
    {
        ANIMATED,
        GROUND,
        BUILDINGS,
        WALLS,
        NORMAL,
        OBJECTS,
    };
    #endregion

    public enum eAnimDir
    {
        /// <summary>
        /// Values run 0 to 7, each step turning one eighth of a circle, from Down through Right, Up
        /// and Left back toward Down.
        /// </summary>
        Down = 0,
        Down_Right,
        Right,
        Up_Right,
        Up,
        Up_Left,
        Left,
        Down_Left
    };

    public enum eDirectionalAnimType
    {
        Single,
        Two,
        Four,
        Eight
    }
}
