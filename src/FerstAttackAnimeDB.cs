/**
 * 初サポートキャラのアニメーションデータベース.
 */
public class FerstAttackAnimeDB {
  static CSVReader2 csv = null;

  /**
   * @param path ファイルパス.
   */
  public static void load(string path) {
    // Once a reader exists, loading is a no-op, even if the earlier file was missing, so clear
    // must run before reloading.
    if (csv != null) {
      return;
    }
    csv = new CSVReader2();
    byte[] buf = FileLoader.load(path);
    if (buf == null) {
      return;
    }
    // Each row holds five integer columns.
    csv.createItem(
        buf,
        new CSVReader2.createFunc[] {
          CSVReader2.func_int,
          CSVReader2.func_int,
          CSVReader2.func_int,
          CSVReader2.func_int,
          CSVReader2.func_int
        });
   }

  /**
   * クリアします.
   */
  public static void clear() {
    if (csv != null) {
      csv = null;
    }
  }

  /**
   * アニメーションIDを取得します.
   */
  public static int getAnimeID(long unitID, long charaID) {
    // Returns 0 when nothing is loaded or no row matches unitID.
    if (csv == null) {
      return 0;
    }
    int index = csv.searchItemIndex("MSID", (int)unitID,
        delegate(object a, object b) { return (int)a == (int)b; });
    if (index == -1) {
      return 0;
    }
    // Both IDs are compared after integer division by 100, so 12345 and 12399 both give 123 and
    // select EffectID1. Any other pair falls back to EffectID2.
    if (charaID != 0) {
      charaID /= 100;
    }
    long tchara = csv.getItem<int>(index, "CharaID");
    if (tchara != 0) {
      tchara /= 100;
    }
    if (tchara == charaID) {
      return csv.getItem<int>(index, "EffectID1");
    }
    return csv.getItem<int>(index, "EffectID2");
  }
}
