/*
 * Keeps up to five counts and draws them as pairs of images: the design at index 2i is a base and
 * the design at 2i+1 shows a number texture for count i. Initialize builds one Design per child
 * Image, inactive ones included, and turns each sprite's texture rectangle into normalized texture
 * coordinates. SetNum stores the counts and swaps the number textures. draw renders a pair only
 * while its count is above zero and the object itself is active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BattleUI
{
    public class BattleContainerUIV3 : MonoBehaviour
    {
        [SerializeField] Design[] designs;
        [SerializeField] Texture[] numbers;

        int[] nums = new int[5];

        public BattleContainerUIV3()
        {

        }

        public void SetNum( List<int> nums )
        {
            // At most five values are copied, so extra list entries are ignored, and slots past
            // the end of a shorter list keep their previous counts.
            int length = Mathf.Min( this.nums.Length, nums.Count );
            for ( int i = 0; i < length; i++ )
            {
                this.nums[ i ] = nums[ i ];

                var design = this.designs[ i * 2 + 1 ];
                // Counts above 9 show numbers[9], so numbers needs at least ten entries; for
                // example, a count of 12 displays numbers[9].
                int n = Mathf.Min( this.nums[ i ], 9 );
                design.ChangeImage( numbers[ n ] );
            }
        }

        public void Initialize( Material material )
        {
            var images = this.GetComponentsInChildren<Image>( true );
            this.designs = new Design[ images.Length ];
            int index = 0;
            foreach ( var image in images )
            {
                var design         = new Design();
                design.Rect        = image.transform as RectTransform;
                design.Image       = image.mainTexture;
                var r              = image.sprite.textureRect;
                float width        = design.Image.width;
                float height       = design.Image.height;
                // The rectangle is divided by the full texture size, so a 32x32 sprite at (64,0)
                // in a 256x128 texture gives (0.25, 0, 0.125, 0.25).
                design.TextureCord = new Rect( r.x / width, r.y / height, r.width / width, r.height / height );
                design.Initialize( material );
                this.designs[ index++ ] = design;
            }
        }

        public void draw( Vector2 bp )
        {
            if ( this.gameObject.activeSelf )
            {
                // The loop steps by two, so i/2 is the count index shared by designs i and i+1.
                for ( int i = 0; i < this.designs.Length; i += 2 )
                {
                    if ( 0 < this.nums[ i / 2 ] )
                    {
                        var design = this.designs[ i ];
                        if ( design != null )  design.Draw( bp.x,  bp.y, 0 );
                        design = this.designs[ i + 1 ];
                        if ( design != null )  design.Draw( bp.x, bp.y, 0 );
                    }
                }
            }
        }
    }
}
