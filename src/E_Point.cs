/// <summary>
/// Integer grid coordinate pair set through the constructor; both fields stay public and writable.
/// </summary>
public class E_Point {
    public int X;
    public int Y;
    public E_Point(int x, int y){
        this.X = x;
        this.Y = y;
    }
}
