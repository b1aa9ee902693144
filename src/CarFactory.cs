/*
 * Spawns car prefabs forever under a RectTransform anchor: Start runs one coroutine that places
 * the first prefab, then the second half a second later, then waits a second, so the pair repeats
 * every 1.5 seconds.
 */
using System.Collections;
using UnityEngine;

public class CarFactory : MonoBehaviour
{
    [SerializeField] private RectTransform point = null;
    [SerializeField] private GameObject prefabCar1 = null;
    [SerializeField] private GameObject prefabCar2 = null;
    
    [SerializeField] private Sprite _spriteCar1 = null;
    [SerializeField] private Sprite _spriteCar2 = null;

    private void Start()
    {
        StartCoroutine(CreateCars());
    }

    private IEnumerator CreateCars()
    {
        while (true)
        {
            var car1 = Instantiate(prefabCar1, point.transform).transform as RectTransform;
            // Copies the anchor's rect corners into the car's offsets; with a centred pivot a
            // 100×40 anchor gives (-50, -20) and (50, 20).
            car1.offsetMin = new Vector2(point.rect.xMin, point.rect.yMin);
            car1.offsetMax = new Vector2(point.rect.xMax, point.rect.yMax);

            yield return new WaitForSeconds(0.5f);

            var car2 = Instantiate(prefabCar2, point.transform).transform as RectTransform;
            car2.offsetMin = new Vector2(point.rect.xMin, point.rect.yMin);
            car2.offsetMax = new Vector2(point.rect.xMax, point.rect.yMax);

            yield return new WaitForSeconds(1f);
        }
    }
}
