/// <summary>
/// One round entry, a monster ID and a count, both set by the constructor.
/// </summary>
public class E_Round {
    public int MonsterID;
    public int Count;

    public E_Round(int id, int count){
        this.MonsterID = id;
        this.Count = count;
    }
}
