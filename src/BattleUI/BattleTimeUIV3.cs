/*
 * Draws UI sprites by hand through IRes2DManager instead of Unity's UI renderer. Each Design
 * copies a UI Image's texture, UV rectangle and RectTransform. It then adds up the local positions
 * of that transform and its ancestors and shifts the total onto a v3_width by v3_height canvas.
 * BattleTimeUIV3 builds one Design per child image and shows a countdown by swapping the textures
 * of designs 1 to 3 for digit textures. DesignA places a SpriteAnimeObject using a RectTransform's
 * world position.
 */
using UnityEngine;

namespace BattleUI
{
    public class BattleTimeUIV3 : MonoBehaviour
    {
        [SerializeField]
        Design[] designs;
        [SerializeField]
        Texture[] numbers;

        float time;

        public int Time
        {
            // The time is stored as a float and shown rounded up, so 0.2 reads as 1.
            get { return Mathf.CeilToInt(time); }
            set 
            {
                // Redraws the digits only when the shown value changes, and negative values clamp
                // to 0; numbers must hold textures for 0 to 9, and values should stay within 999.
                if (Time == value) return;

                time = Mathf.Max(0, value);

                int ui = Time;
                // Splits the value into hundreds, tens and ones; for example, 147 makes designs 1,
                // 2 and 3 show numbers[1], numbers[4] and numbers[7].
                int digit = ui / 100;
                designs[1].ChangeImage(numbers[digit]);
                ui -= digit * 100;
                
                digit = ui / 10;
                designs[2].ChangeImage(numbers[digit]);
                ui -= digit * 10;

                designs[3].ChangeImage(numbers[ui]);
            }
        }

        /// <summary>
        /// Rebuilds designs from every child Image, inactive ones included, in hierarchy order, so
        /// that order decides which designs show the digits; every Image needs a sprite.
        /// </summary>
        public void Initialize(Material material)
        {
            var images = GetComponentsInChildren<UnityEngine.UI.Image>(true);

            designs = new Design[images.Length];
            int i = 0;
            foreach (var image in images)
            {
                var d = new Design();

                d.Rect = image.transform as RectTransform;
                d.Image = image.mainTexture;
                Rect r = image.sprite.textureRect;
                float tw = d.Image.width;
                float th = d.Image.height;
                d.TextureCord = new Rect(r.x / tw, r.y / th, r.width / tw, r.height / th);
                d.Initialize(material);

                designs[i++] = d;
            }
        }

        public void draw(Vector2 bp)
        {
            if (gameObject.activeSelf)
            {
                foreach (var d in designs)
                {
                    if (d == null) continue;

                    d.Draw(bp.x, bp.y, 0);
                }
            }
        }
    }

    [System.Serializable]
    class Design
    {
        static readonly IRes.Math.Matrix44 Identity = IRes.Math.Matrix44.identity();

        public Texture Image;
        public RectTransform Rect;

        /// <summary>
        /// UV rectangle within Image in 0-1 units, covering the whole texture by default.
        /// </summary>
        public Rect TextureCord = new Rect(0f, 0f, 1f, 1f);

        public Color Color;

        Material material;

        Vector3 cachePos = new Vector3();
        Rect cacheRect = new Rect();

        public void Initialize(Material m)
        {
            // Each Design gets its own material copy so that ChangeImage can swap its texture
            // without touching other Designs built from the same material.
            material = new Material(m);
            material.mainTexture = Image;
            Color = Color.white;

            if (Rect)
            {
                SetRect(Rect, Rect.sizeDelta);
            }
        }

        public void ChangeImage(Texture tex)
        {
            material.mainTexture = tex;
        }

        public void SetRect(RectTransform rect, Vector2 size)
        {
            float x = 0, y = 0, z = 0;
            // cacheRect is centred on the RectTransform's rect centre with the given size; for
            // example, centre (0, 0) and size 224x56 give x -112, y -28.
            Compute(rect, ref x, ref y, z);

            var rpos = rect.rect.center;

            cacheRect = new Rect(rpos.x - size.x / 2f,rpos.y - size.y / 2f, size.x, size.y);
        }

        public void Draw(float x, float y, float z)
        {
            if (!material.mainTexture) return;

            Compute(Rect, ref x, ref y, z);            

            var identity = IRes.Math.Matrix44.createTranslate(x, y, z);

            var r = cacheRect;
            // The red, green and blue channels are halved before drawing, while alpha is passed
            // through unchanged.
            IRes2DManager.drawSprite(material, r.x, r.y, r.xMax, r.yMax, 0, identity, Color.r / 2, Color.g / 2, Color.b / 2, Color.a,
                TextureCord.x, TextureCord.y, TextureCord.xMax, TextureCord.yMax);
        }

        public void Draw(float x, float y, float z, IRes.Math.Matrix44 mat)
        {
            if (!material.mainTexture) return;

            Compute(Rect, ref x, ref y, z);

            // The translation is multiplied onto the caller's matrix, so mat can add rotation or
            // scale around the sprite's placement.
            mat *= IRes.Math.Matrix44.createTranslate(x, y, z);

            var r = cacheRect;
            IRes2DManager.drawSprite(material, r.x, r.y, r.xMax, r.yMax, 0, mat, Color.r / 2, Color.g / 2, Color.b / 2, Color.a,
                TextureCord.x, TextureCord.y, TextureCord.xMax, TextureCord.yMax);
        }

        /// <summary>
        /// Draws only the part picked by clip, given as 0-1 fractions, cutting the screen rectangle
        /// and the UV rectangle by the same fractions; for example, clip (0, 0, 0.5, 1) draws the
        /// left half with the left half of its texture.
        /// </summary>
        public void Draw(float x, float y, float z, Rect clip)
        {
            if (!material || !material.mainTexture) return;

            float hw = BattleSceneV3.v3_width / 2f;
            float hh = BattleSceneV3.v3_height / 2f;

            var pos = Rect.localPosition;
            // Adds the local positions of every ancestor except the root, and each of those
            // ancestors must be a RectTransform.
            for (var parent = Rect.parent; parent.parent; parent = parent.parent)
            {
                pos += (parent as RectTransform).localPosition;
            }
            var rect = Rect.rect;
            var scale = Rect.lossyScale;
            x += pos.x + hw;
            y += hh - pos.y;
            
            var mat = material;


            float texw = mat.mainTexture.width / 2f;
            float texh = mat.mainTexture.height / 2f;

            rect.x = rect.x + rect.width * clip.x;
            rect.width = rect.width * clip.width;
            rect.y = rect.y + rect.height * clip.y;
            rect.height = rect.height * clip.height;

            Rect tex = TextureCord;
            tex.x = tex.x + tex.width * clip.x;
            tex.width = tex.width * clip.width;
            tex.y = tex.y + tex.height * clip.y;
            tex.height = tex.height * clip.height;
            IRes2DManager.drawSprite(mat, x + rect.x, y + rect.y, x + rect.xMax, y + rect.yMax, z, Identity, Color.r / 2f, Color.g / 2f, Color.b / 2f, Color.a, 
                tex.x, tex.y, tex.xMax, tex.yMax);
        }

        /// <summary>
        /// Moves the summed position onto the canvas by adding half the width and flipping y about
        /// half the height; for example, on a 960x640 canvas a position of (100, 50) adds (580,
        /// 270). When rect is missing, the last cached position is used.
        /// </summary>
        void Compute(RectTransform rect, ref float x, ref float y, float z)
        {
            float hw = BattleSceneV3.v3_width / 2f;
            float hh = BattleSceneV3.v3_height / 2f;
            var pos = cachePos;
            if(rect)
            {
                pos = rect.localPosition;
                for (var parent = rect.parent; parent.parent; parent = parent.parent)
                {
                    pos += (parent as RectTransform).localPosition;
                }
                cachePos = pos;
            }

            x += pos.x + hw;
            y += hh - pos.y;
        }
    }

    [System.Serializable]
    public class DesignA
    {
        public RectTransform Rect;

        public SpriteAnimeObject Anime = new SpriteAnimeObject();


        public void Initialize(string anime, short seq = 0)
        {
            Anime.LoadFromFile(anime);
            Anime.ChangeSeq(seq);
        }

        public void Draw(float x, float y, float z)
        {
            // x adds the world position scaled from screen pixels to canvas width, while the y
            // expression reduces to adding half the canvas height, so Rect's vertical position
            // does not change it.
            float scale = BattleSceneV3.v3_width / (Screen.width * 1f);
            float width = BattleSceneV3.v3_height;
            var rpos = Rect.position;
            var rect = Rect.rect;

            x += rpos.x * scale;
            y += rpos.y - (rpos.y - BattleSceneV3.v3_height / 2f);
            Anime.Draw(IRes.Math.Matrix44.createTranslate(x, y, z));
        }

        /// <summary>
        /// Same placement as the overload above, with z fixed at 0.
        /// </summary>
        public void Draw(float x, float y)
        {
            float scale = BattleSceneV3.v3_width / (Screen.width * 1f);
            float width = BattleSceneV3.v3_height;
            var rpos = Rect.position;
            var rect = Rect.rect;

            x += rpos.x * scale;
            y += rpos.y - (rpos.y - BattleSceneV3.v3_height / 2f);
            Anime.Draw(IRes.Math.Matrix44.createTranslate(x, y, 0));
        }
    }
}
