// The bench a set of peripherals belongs to. The workshop's own benches take the numbers between None
// and the stage tables (set on each WorkStation in the scene); the eSports stage tables start at 5.
public enum PerifBenchID
{
    None = 0,
    ESportsDLC_StageTable1 = 5,
    ESportsDLC_StageTable2 = 6,
    ESportsDLC_StageTable3 = 7,
    ESportsDLC_StageTable4 = 8,
    ESportsDLC_StageTable5 = 9
}
