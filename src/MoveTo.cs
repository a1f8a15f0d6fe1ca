/*
 * Start fills a list with 0 to 9, removes the even values in place and prints the rest: 1, 3, 5,
 * 7, 9.
 */
using System.Collections;
using UnityEngine;

public class MoveTo : MonoBehaviour {
    void Start() {
        ArrayList nums = new ArrayList();
        for (int i = 0; i < 10; i++) {
            nums.Add(i);
        }
        for(int i = 0; i < nums.Count; i++) {
            // A while loop is used because RemoveAt slides the next value into index i, and that
            // value must be checked too.
            while((int)nums[i] % 2 == 0) {
                nums.RemoveAt(i);
                if (nums.Count <= 0) break;
            }
        }

        for (int i = 0; i < nums.Count; i++) {
            print(nums[i].ToString());
        }
    }
}
