// Stand-in for the Spine Unity runtime (namespace Spine.Unity): SkeletonAnimation, SkeletonGraphic
// and SkeletonDataAsset. Nothing is drawn; SkeletonAnimation only runs its animation clock.
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>Skeleton data asset; a placeholder, since no skeleton data exists here.</summary>
    public class SkeletonDataAsset : ScriptableObject
    {
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        public AnimationState AnimationState { get; } = new AnimationState();

        private void Update()
        {
            AnimationState.Update(Time.deltaTime);
        }
    }

    /// <summary>UI skeleton; holds its data asset, and Initialize has nothing to rebuild here.</summary>
    public class SkeletonGraphic : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;

        public void Initialize(bool overwrite)
        {
        }
    }
}
