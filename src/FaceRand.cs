/*
 * Fills the sprite renderers under the LeftLimit and RightLimit children with random faces at
 * startup. The first half of the children by index draw from happyFaceList and the rest from
 * mediumFaceList. Each side and list keeps its own last index, so CheckTheSame can stop
 * consecutive picks from repeating. RightLimit is indexed by LeftLimit's child count, so it needs
 * at least as many children.
 */
using UnityEngine;
using System.Collections.Generic;

public class FaceRand : MonoBehaviour
{
        private Transform leftLimit;
        private Transform rightLimit;
        private int happyLeftIndex;
        private int happyRightIndex;
        private int mediumLeftIndex;
        private int mediumRightIndex;
        public List<Sprite> happyFaceList;
        public List<Sprite> mediumFaceList;

        private void Awake () {
                leftLimit = transform.Find ("LeftLimit").transform;
                rightLimit = transform.Find ("RightLimit").transform;
                int childCount = leftLimit.childCount;
                for (int i = 0; i < childCount; i++) {
                        int randIndex;
                        int checkedIndex;
                        // The split truncates, e.g. 5 children give 2 happy faces (indices 0 and
                        // 1) and 3 medium ones.
                        if (i < (int)(childCount * 0.5f)) {
                                randIndex = Random.Range (0, happyFaceList.Count);
                                // The last-index fields start at 0, so when the list has more than
                                // one entry the first pick on each side is never index 0.
                                checkedIndex = CheckTheSame (happyLeftIndex, randIndex, happyFaceList.Count - 1);
                                happyLeftIndex = checkedIndex;
                                SpriteRenderer tempSpriteRend = leftLimit.GetChild (i).GetComponent<SpriteRenderer> ();
                                tempSpriteRend.sprite = happyFaceList [happyLeftIndex];
                                tempSpriteRend.enabled = true;

                                randIndex = Random.Range (0, happyFaceList.Count);
                                checkedIndex = CheckTheSame (happyRightIndex, randIndex, happyFaceList.Count - 1);
                                happyRightIndex = checkedIndex;
                                tempSpriteRend = rightLimit.GetChild (i).GetComponent<SpriteRenderer> ();
                                tempSpriteRend.sprite = happyFaceList [happyRightIndex];
                                tempSpriteRend.enabled = true;
                        } else {
                                randIndex = Random.Range (0, mediumFaceList.Count);
                                checkedIndex = CheckTheSame (mediumLeftIndex, randIndex, mediumFaceList.Count - 1);
                                mediumLeftIndex = checkedIndex;
                                SpriteRenderer tempSpriteRend = leftLimit.GetChild (i).GetComponent<SpriteRenderer> ();
                                tempSpriteRend.sprite = mediumFaceList [mediumLeftIndex];
                                tempSpriteRend.enabled = true;

                                randIndex = Random.Range (0, mediumFaceList.Count);
                                checkedIndex = CheckTheSame (mediumRightIndex, randIndex, mediumFaceList.Count - 1);
                                mediumRightIndex = checkedIndex;
                                tempSpriteRend = rightLimit.GetChild (i).GetComponent<SpriteRenderer> ();
                                tempSpriteRend.sprite = mediumFaceList [mediumRightIndex];
                                tempSpriteRend.enabled = true;
                        }
                }
        }

        /// <summary>
        /// Returns the pick unchanged unless it equals the last one and the list has more than one
        /// entry. A match in the middle steps down by one (last 2, max 4 gives 1). A match at 0
        /// rerolls in 1..maxValue, and a match at maxValue rerolls in 0..maxValue-1, so the result
        /// always differs. A single-entry list returns the repeat.
        /// </summary>
        private int CheckTheSame (int lastIndex, int currentIndex, int maxValue) {
                if (currentIndex == lastIndex && maxValue > 0) {
                        if (lastIndex != 0 && lastIndex != maxValue) {
                                currentIndex--;
                        } else if (lastIndex == 0) {
                                currentIndex = Random.Range (1, maxValue + 1);
                        } else {
                                currentIndex = Random.Range (0, maxValue);
                        }
                }
                return currentIndex;
        }
}
