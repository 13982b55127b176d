/*
 * At start, counts the consecutively numbered asset bundles for the selected map, picks one at
 * random, loads it from memory asynchronously and instantiates its SpriteStudio roots as children
 * of this object.
 */
using System.Collections;
using UnityEngine;

public class SSAnimationLoader : MonoBehaviour
{
	IEnumerator Start ()
	{
		string Directory_Path = GameResourcesRoot.V3_PATH + "area/select/Android/";
		int app_Count=0;
		// Probes names like 03_01, 03_02 for map 3 and stops at the first gap, so at most 98
		// bundles are counted.
		for( int i=1; i<99; i++ ) {
			if( !FileLoader.isFileInArchive( string.Format( "{0}{1:D2}_{2:D2}" , Directory_Path , ScenarioData_V3.selectedMapID ,i) ) ) {
				break;
			}
			app_Count++;
			
		}
		if( app_Count != 0 ) {
			AssetBundle ab = null;
			// Random.Range with ints excludes the upper bound, so this picks 1 to app_Count.
			string fileName = string.Format( "{0:D2}_{1:D2}" , ScenarioData_V3.selectedMapID , Random.Range( 0 , app_Count ) + 1 );
			if( FileLoader.isFileInArchive( Directory_Path + fileName ) ) {
				byte[] buf = FileLoader.load( Directory_Path + fileName );
				if( buf != null ) {
					AssetBundleCreateRequest abcr = AssetBundle.LoadFromMemoryAsync( buf );
					yield return abcr;
					ab = abcr.assetBundle;
				}
			}

			if( ab != null ) {
				foreach( string assetName in ab.GetAllAssetNames() ) {
					GameObject asset = ab.LoadAsset<GameObject>( assetName );
					if( asset == null || asset.GetComponent<Script_SpriteStudio_Root>() == null ) { continue; }
					GameObject smoke = ( GameObject )Instantiate( asset );
					smoke.transform.parent = this.transform;
				}
				// Unloading with false keeps the already instantiated objects.
				ab.Unload( false );
			}
		}
	}
}
