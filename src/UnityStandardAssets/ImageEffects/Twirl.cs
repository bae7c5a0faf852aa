/*
 * An image effect that runs in edit mode too. Each rendered frame passes its angle, center and
 * radius with the inherited material to ImageEffects.RenderDistortion.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    [AddComponentMenu("Image Effects/Displacement/Twirl")]
    [ExecuteInEditMode]
    public class Twirl : ImageEffectBase
    {
        public Vector2 radius = new Vector2(0.3f, 0.3f);
        public float angle = 50;
        public Vector2 center = new Vector2(0.5f, 0.5f);

        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            ImageEffects.RenderDistortion(material, source, destination, angle, center, radius);
        }
    }
}
