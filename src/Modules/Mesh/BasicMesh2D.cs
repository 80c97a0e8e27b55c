/*
 * Builds the quad list for a sprite-textured 2D mesh in one of three layouts and hands it to the
 * base class for upload. GenerateMesh reads the serialized size, layout, flip and world-space
 * settings. It clears MeshInfos and the mesh, then fills MeshInfos with one quad (simple), nine
 * quads (sliced) or a grid of tiles. Finally it calls Refresh and notifies subscribers. The
 * sprite, flip and world-space setters rebuild at once when the value changes, while the size
 * setters rebuild only when asked. Every length passes through CalcScale, so world-space mode
 * turns pixel sizes into units.
 */
using System;
using UniRx;
using UnityEngine;

namespace Modules.Mesh
{
    [ExecuteInEditMode]
    public class BasicMesh2D : ManagedMesh2D
    {
        public enum MeshType
        {
            Simple,
            Sliced,
            Tiled
        }

        public enum FlipType
        {
            Nothing,
            Horizontal,
            Vertical,
            Both
        }

        private enum SlicedParts
        {
            TopLeft,
            TopCenter,
            TopRight,
            MiddleLeft,
            Center,
            MiddleRight,
            BottomLeft,
            BottomCenter,
            BottomRight
        }

        [SerializeField]
        protected Sprite sprite;
        [SerializeField]
        protected float width = 100f;
        [SerializeField]
        protected float height = 100f;
        [SerializeField]
        protected MeshType meshType;
        [SerializeField]
        protected FlipType flip;
        [SerializeField]
        protected bool worldSpace;

        /// <summary>
        /// Created lazily by OnMeshChangeAsObservable; it stays null until something asks for it,
        /// so GenerateMesh raises no event before then.
        /// </summary>
        private Subject<Unit> onMeshChange;

        public Sprite Sprite
        {
            get
            {
                return sprite;
            }
            set
            {
                if (sprite != value)
                {
                    sprite = value;
                    // The texture is pushed before rebuilding, and a null sprite gives the
                    // material a null texture; the sliced and tiled layouts then produce no quads.
                    SetTexture(sprite == null ? null : sprite.texture);
                    GenerateMesh();
                }
            }
        }

        /// <summary>
        /// Returns the size after CalcScale rather than the stored field, so in world space a width
        /// of 200 with 100 pixels per unit reads as 2.
        /// </summary>
        public float Width
        {
            get
            {
                return CalcScale(width);
            }
        }

        public float Height
        {
            get
            {
                return CalcScale(height);
            }
        }

        public FlipType Flip
        {
            get
            {
                return flip;
            }
            set
            {
                if (flip != value)
                {
                    flip = value;
                    GenerateMesh();
                }
            }
        }

        public bool IsWorldSpace
        {
            get
            {
                return worldSpace;
            }
            set
            {
                if (worldSpace != value)
                {
                    worldSpace = value;
                    GenerateMesh();
                }
            }
        }

        public override void Initialize()
        {
            // Everything after the first call is skipped; base.Initialize installs a white default
            // texture, which the sprite's texture then replaces when a sprite is set.
            if (!initialized)
            {
                base.Initialize();
                SetTexture(sprite == null ? null : sprite.texture);
                GenerateMesh();
            }
        }

        public void GenerateMesh()
        {
            // The quad list and the mesh are both emptied first, so each call rebuilds from
            // scratch rather than adding to earlier quads.
            MeshInfos.Clear();
            MeshClear();
            switch (meshType)
            {
                case MeshType.Simple:
                    GenerateSimpleMesh();
                    break;
                case MeshType.Sliced:
                    GenerateSlicedMesh();
                    break;
                case MeshType.Tiled:
                    GenerateTiledMesh();
                    break;
                default:
                    break;
            }
            Refresh();
            // Subscribers are told only after Refresh has uploaded the new geometry.
            if (onMeshChange != null)
            {
                onMeshChange.OnNext(Unit.Default);
            }
        }

        /// <summary>
        /// Without buildMesh the fields change but the mesh keeps its old shape until GenerateMesh
        /// runs, so a caller changing both sides can set each without rebuilding and then rebuild
        /// once.
        /// </summary>
        public void SetSize(float width, float height, bool buildMesh = false)
        {
            this.width = width;
            this.height = height;
            if (buildMesh)
            {
                GenerateMesh();
            }
        }

        public void SetWidth(float width, bool buildMesh = false)
        {
            this.width = width;
            if (buildMesh)
            {
                GenerateMesh();
            }
        }

        public void SetHeight(float height, bool buildMesh = false)
        {
            this.height = height;
            if (buildMesh)
            {
                GenerateMesh();
            }
        }

        public IObservable<Unit> OnMeshChangeAsObservable()
        {
            // The same subject is returned on every call, so all subscribers share one stream.
            return onMeshChange ?? (onMeshChange = new Subject<Unit>());
        }

        /// <summary>
        /// The quad is centred at the origin because pos keeps its default of zero. Without
        /// flipping, u0/v0 = 0 and u1/v1 = 1 map the full 0–1 texture range, not the sprite's
        /// texture rect; a flip swaps the pair on that axis.
        /// </summary>
        private void GenerateSimpleMesh()
        {
            bool hFlip = (flip == FlipType.Horizontal) || (flip == FlipType.Both);
            bool vFlip = (flip == FlipType.Vertical) || (flip == FlipType.Both);
            var meshInfo = new ManagedMeshInfo2D
            {
                size = new Vector2(CalcScale(width), CalcScale(height)),
                u0 = hFlip ? 1f : 0f,
                u1 = hFlip ? 0f : 1f,
                v0 = vFlip ? 1f : 0f,
                v1 = vFlip ? 0f : 1f
            };
            MeshInfos.Add(meshInfo);
        }

        private void GenerateSlicedMesh()
        {
            // Without a sprite there is no border data, so no quads are added and the mesh stays
            // empty.
            if (sprite == null)
            {
                return;
            }
            // A sprite whose borders are all zero falls back to a single simple quad.
            if (!HasBorder(sprite))
            {
                GenerateSimpleMesh();
                return;
            }
            // Unity orders sprite.border as left, bottom, right, top in pixels; the inner rect is
            // the sprite's texture rect shrunk by those amounts.
            Vector4 border = sprite.border;
            var pixelSize = new Vector2(1f / sprite.texture.width, 1f / sprite.texture.height);
            var outer = sprite.textureRect;
            var inner = outer;
            inner.xMin += border.x;
            inner.yMin += border.y;
            inner.xMax -= border.z;
            inner.yMax -= border.w;
            // Pixel positions are divided by the texture size to get UVs: a 64×64 texture used
            // whole with 10-pixel borders gives u ranges 0–0.15625, 0.15625–0.84375 and 0.84375–1.
            float uMin = outer.xMin * pixelSize.x;
            float uMax = outer.xMax * pixelSize.x;
            float vMin = outer.yMin * pixelSize.y;
            float vMax = outer.yMax * pixelSize.y;
            float uMin_inner = inner.xMin * pixelSize.x;
            float uMax_inner = inner.xMax * pixelSize.x;
            float vMin_inner = inner.yMin * pixelSize.y;
            float vMax_inner = inner.yMax * pixelSize.y;
            bool hFlip = (flip == FlipType.Horizontal) || (flip == FlipType.Both);
            bool vFlip = (flip == FlipType.Vertical) || (flip == FlipType.Both);
            int hIndex = 3;
            int vIndex = 3;
            // Corner columns keep their border size and the centre column takes the rest: width
            // 100 with 10-pixel borders gives 10, 80, 10. Index 0 is the left column.
            var partWidths = new[]
            {
                border.x,
                width - (border.x + border.z),
                border.z
            };
            // Index 0 is the bottom row, since border.y is the bottom border and the loop below
            // starts at the lowest y.
            var partHeights = new[]
            {
                border.y,
                height - (border.w + border.y),
                border.w
            };
            var hUv = new[]
            {
                new Vector2(uMin, uMin_inner),
                new Vector2(uMin_inner, uMax_inner),
                new Vector2(uMax_inner, uMax)
            };
            var vUv = new[]
            {
                new Vector2(vMin, vMin_inner),
                new Vector2(vMin_inner, vMax_inner),
                new Vector2(vMax_inner, vMax)
            };
            // Rows are laid from bottom to top and columns from left to right, each quad starting
            // where the previous one ended; with width 100 the columns span -50..-40, -40..40 and
            // 40..50.
            float y = CalcScale(-(height * 0.5f));
            for (int j = 0; j < vIndex; j++)
            {
                // When flipped, placement walks the parts backwards so the right part lands on the
                // left, and its UV pair is swapped below to mirror its image.
                int realIndexY = vFlip ? vIndex - 1 - j : j;
                float x = CalcScale(-(width * 0.5f));
                for (int i = 0; i < hIndex; i++)
                {
                    int realIndexX = hFlip ? hIndex - 1 - i : i;
                    // The Rect origin is the part's lower-left corner; its centre becomes pos
                    // because quads are built around their centre.
                    var size = new Rect(x, y, CalcScale(partWidths[realIndexX]), CalcScale(partHeights[realIndexY]));
                    MeshInfos.Add(new ManagedMeshInfo2D
                    {
                        pos = size.center,
                        size = size.size,
                        u0 = hFlip ? hUv[realIndexX].y : hUv[realIndexX].x,
                        u1 = hFlip ? hUv[realIndexX].x : hUv[realIndexX].y,
                        v0 = vFlip ? vUv[realIndexY].y : vUv[realIndexY].x,
                        v1 = vFlip ? vUv[realIndexY].x : vUv[realIndexY].y
                    });
                    x += CalcScale(partWidths[realIndexX]);
                }
                y += CalcScale(partHeights[realIndexY]);
            }
        }

        /// <summary>
        /// Covers the area with tiles the size of the whole texture, passed through CalcScale, and
        /// cuts the last row and column short. Like the sliced layout, it needs a sprite and falls
        /// back to one quad when the sprite has no borders.
        /// </summary>
        private void GenerateTiledMesh()
        {
            if (sprite == null)
            {
                return;
            }
            if (!HasBorder(sprite))
            {
                GenerateSimpleMesh();
                return;
            }
            float tileSizeX = CalcScale(sprite.texture.width);
            float tileSizeY = CalcScale(sprite.texture.height);
            bool hFlip = (flip == FlipType.Horizontal) || (flip == FlipType.Both);
            bool vFlip = (flip == FlipType.Vertical) || (flip == FlipType.Both);
            // uv.x and uv.z hold the start and end u of a full tile, and uv.y and uv.w the start
            // and end v; each flip swaps its own pair.
            Vector4 uv;
            if (hFlip)
            {
                uv.x = 1f;
                uv.z = 0f;
            }
            else
            {
                uv.x = 0f;
                uv.z = 1f;
            }
            if (vFlip)
            {
                uv.y = 1f;
                uv.w = 0f;
            }
            else
            {
                uv.y = 0f;
                uv.w = 1f;
            }
            var rect = new Vector4(CalcScale(-(width * 0.5f)), CalcScale(-(height * 0.5f)), CalcScale(width * 0.5f), CalcScale(height * 0.5f));
            float x = CalcScale(-(width * 0.5f));
            float y = CalcScale(-(height * 0.5f));
            float uX = uv.x;
            float uY = uv.y;
            while (y < rect.w)
            {
                x = rect.x;
                float top = y + tileSizeY;
                float vY = uv.w;
                // A tile that would pass the top edge is cut there and its end v moved in
                // proportion: 16 units left of a 64-unit tile gives 0.25, so with uv.y 1 and uv.w
                // 0 the tile ends at v 0.75.
                if (top > rect.w)
                {
                    vY = Mathf.Lerp(uv.y, uv.w, (rect.w - y) / tileSizeY);
                    top = rect.w;
                }
                while (x < rect.z)
                {
                    float right = x + tileSizeX;
                    float uZ = uv.z;
                    // The last tile in a row is clipped the same way horizontally.
                    if (right > rect.z)
                    {
                        uZ = Mathf.Lerp(uv.x, uv.z, (rect.z - x) / tileSizeX);
                        right = rect.z;
                    }
                    var size = new Rect(x, y, right - x, top - y);
                    MeshInfos.Add(new ManagedMeshInfo2D
                    {
                        pos = size.center,
                        size = size.size,
                        u0 = uX,
                        u1 = uZ,
                        v0 = uY,
                        v1 = vY
                    });
                    x += tileSizeX;
                }
                y += tileSizeY;
            }
        }

        /// <summary>
        /// Converts a pixel length to mesh units. Only in world space is it divided, by the
        /// sprite's pixels per unit or by 100 without a sprite; otherwise the value comes back
        /// unchanged.
        /// </summary>
        private float CalcScale(float value)
        {
            float ppu = sprite == null ? 100f : sprite.pixelsPerUnit;
            float scale = worldSpace ? ppu : 1;
            return value / scale;
        }

        /// <summary>
        /// Any non-zero border side makes the squared length positive; a null sprite counts as
        /// having no border.
        /// </summary>
        private static bool HasBorder(Sprite sprite)
        {
            return (sprite == null) ? false : (sprite.border.sqrMagnitude > 0);
        }
    }
}
