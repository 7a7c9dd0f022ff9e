/*
 * Event payload pairing a mouse-button number with an E_Tile, both set in the constructor.
 */
using System;

public class TileClickEventArgs : System.EventArgs {
    public int MouseButton;
    public E_Tile Tile;

    public TileClickEventArgs(int mouseButton, E_Tile tile){
        this.MouseButton = mouseButton;
        this.Tile = tile;
    }
}
