/// <summary>
/// Grid cell at integer X, Y with a CanHold flag and an untyped Data slot; ToString prints the
/// coordinates and CanHold but not Data.
/// </summary>
public class E_Tile {
    public int X;
    public int Y;
    public bool CanHold;
    public object Data;

    public E_Tile(int x, int y){
        this.X = x;
        this.Y = y;
    }

    public override string ToString(){
        return string.Format("[X:{0}, Y:{1}, CanHold:{2}]", this.X, this.Y, this.CanHold);
    }

}
