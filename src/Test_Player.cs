/*
 * On Start, counting-sorts arr1: arr2 tallies how often each value 0 to 99 occurs, then each value
 * prints once per occurrence, giving 0, 4, 4, 5, 5, 7 … 56.
 */
using UnityEngine;

public class Test_Player : MonoBehaviour
{
    int[] arr1 = { 22, 0, 33, 4, 5, 8, 9, 7, 56, 4, 5, 10, 8, 9 };
    int[] arr2 = new int[100];

    void Start()
    {
        for (int i = 0; i < arr2.Length; i++)
        {
            arr2[i] = 0;
        }
        for (int i = 0; i < arr1.Length; i++)
        {
            arr2[arr1[i]]++;
        }
        for (int i = 0; i < 100; i++)
        {
            for (int j = 1; j <= arr2[i]; j++)
            {
                print(i);
            }
        }
    }

    void Update()
    {

    }
}
