using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FinalLvl : Sounds
{
    private Transform parentTransform; // Родительский объект для спавнящихся блоков

    public float moveSpeed = 0.02f; // Скорость движения загрузки
    public float forceMagnitude = 5f; // Величина силы, с которой блоки будут отлетать
    public float blockScatterInterval = 0.5f; // Интервал между отлетами блоков
    public float maxTorque = 10f; // Максимальный крутящий момент
    private float timeBetweenBlocks = 5f; // Время между спавнами блоков

    public List<GameObject> blocks = new List<GameObject>(); // Список спавнящихся блоков
    public GameObject load; // Объект загрузки
    public GameObject canvas; // Canvas, который будет активирован в конце
    public GameObject blockPrefab; // Префаб блока
    public AudioSource audioSource;
    private bool hasPlayed = false;

    void Start()
    {
        // Undoes a timeScale of 0 carried over from a paused menu, which would stop FixedUpdate.
        Time.timeScale = 1;
    }

    void FixedUpdate()
    {
        if (load.transform.localPosition.x <= 1.263) // Если загрузка не достигла конечного положения
        {
            load.transform.Translate(Vector3.right * moveSpeed);

            // Counts physics steps, not seconds: one block per 6 FixedUpdate calls, the first on
            // the first step.
            if (timeBetweenBlocks == 5f)
            {
                Vector3 spawnPosition = load.transform.position;
                GameObject block = Instantiate(blockPrefab, spawnPosition, Quaternion.identity, parentTransform);
                blocks.Add(block);

                timeBetweenBlocks = 0;
            }
            else
            {
                timeBetweenBlocks++;
            }
        }
        else if (load.activeSelf) // Once: this branch hides load
        {
            StartCoroutine(ScatterBlocks());

            canvas.SetActive(true); // Показываем Canvas
            load.SetActive(false); // Выключаем объект загрузки
        }
    }

    IEnumerator ScatterBlocks()
    {
        yield return new WaitForSeconds(2f);

        foreach (GameObject block in blocks)
        {
            // Blocks without a Rigidbody are skipped but still cost one interval of delay.
            Rigidbody rb = block.GetComponent<Rigidbody>();
            if (rb != null)
            {
                // Отключаем ограничения
                rb.constraints &= ~(RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ);
                rb.constraints &= ~(RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ);

                // Включаем гравитацию для каждого RigidBody
                rb.useGravity = true;
                rb.AddForce(Vector3.back * forceMagnitude, ForceMode.Force); // Применяем силу назад по оси z

                // Воспроизведение звука с вариацией громкости и частоты
                PlaySound(sounds[0], 1f, false, 0.85f, 1.2f);
                // Добавляем случайное вращение
                Vector3 torque = new Vector3(
                    Random.Range(-maxTorque, maxTorque),
                    Random.Range(-maxTorque, maxTorque),
                    Random.Range(-maxTorque, maxTorque)
                );
                rb.AddTorque(torque, ForceMode.Force);
            }

            yield return new WaitForSeconds(blockScatterInterval); // Замедляем разбрасывание
        }

        // Blocks stay in the scene; only the list is emptied.
        blocks.Clear(); // Очищаем список спавнящихся блоков
        yield return new WaitForSeconds(2f);
        LoadNextLevel(); // Загружаем следующий уровень после задержки
    }

    public void LoadNextLevel()
    {
        // Guards against repeat calls so the clip and scene load happen once.
        if (!hasPlayed)
        {
            audioSource.Play();
            hasPlayed = true;
            // The scene switches only after the clip's full length; audioSource.clip must be set.
            Invoke("LoadLevel", audioSource.clip.length);
        }
    }

    void LoadLevel()
    {
        SceneManager.LoadScene(0);
    }
}
