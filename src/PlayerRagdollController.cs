using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ragdoll эффект для персонажа.
/// Все кости с ограниченной областью, которая движется в одну сторону при ударе.
/// </summary>
public class PlayerRagdollController : MonoBehaviour
{
    // Актуальный Ragdoll объект, который после событий полностью удаляется и заменяется новым.
    public GameObject currentRagdolObject;

    // Призрак игрока, который движется в одну сторону при ударе.
    private GameObject ragdollPrefab;

    private GameObject getRagdollPrefab
    {
        get {
            if (!ragdollPrefab) {
                ragdollPrefab = Resources.Load("Ragdoll/RagdollPrefab") as GameObject;
            }
            return ragdollPrefab;
        }
    }

    // Определяет, персонаж в Ragdoll виде или нет.
    public bool isRagdoll { get; private set; }

    // Костный состав главного игрока.
    public List<Transform> playerBones = new List<Transform>();

    // Костный состав призрака главного игрока (Ragdoll)
    public List<Transform> currentRagdollBones = new List<Transform>();

    void Start()
    {
        // Получаем кости главного игрока.
        playerBones = GetBones(transform);
        // Проверяем игрока на наличие рендереров.
        playerBones = Check4Renderers();
    }

    public void CreateRagdoll()
    {
        // Spawned at the player's pose. The bone lists below are matched by index, so the prefab
        // hierarchy must mirror the player's after renderers are filtered out.
        currentRagdolObject = Instantiate(getRagdollPrefab, transform.position, transform.rotation);
        currentRagdollBones.Clear();

        // Полуцаем кости призрака главного игрока.
        currentRagdollBones = GetBones(currentRagdolObject.transform);

        for (int i = 0; i < currentRagdollBones.Count; i++) {
            // Copies the live pose into the ragdoll so it starts limp from exactly where the
            // runner was.
            currentRagdollBones[i].position = playerBones[i].position;
            currentRagdollBones[i].rotation = playerBones[i].rotation;
        }

        isRagdoll = true;
    }

    void Update()
    {
        // Makes one ragdoll per game over and destroys it when the game-over state ends.
        if (GameManager.instance.GameOver) {

            // Добавляем проверку. Если не ragdoll - создаем, иначе пропускаем.
            if (!isRagdoll)
                CreateRagdoll();
        } 
        // Если не проигрывается состояние проиграша, убиваем текущее плавающего призрака и ставим флаг на то, что не Ragdoll.
        else {
            if (isRagdoll) {
                Destroy(currentRagdolObject);
                isRagdoll = false;
            }
        }
    }

    void LateUpdate()
    {
        if (!isRagdoll)
            return;

        for (int i = 0; i < currentRagdollBones.Count; i++) {
            // While limp, the visible player bones follow the simulated ragdoll bones.
            playerBones[i].position = currentRagdollBones[i].position;
            playerBones[i].rotation = currentRagdollBones[i].rotation;
        }
    }

    private List<Transform> GetBones(Transform root)
    {
        List<Transform> bones = new List<Transform>();
        SetBones(root, bones);
        return bones;
    }

    private void SetBones(Transform root, List<Transform> listToAdd)
    {
        // Depth-first order; a particle or projector child is skipped together with everything
        // under it.
        foreach (Transform child in root)
        {
            // Если не является ни объектом частице и ни объектом проекции, добавляем в List.

            if (!child.GetComponent<ParticleSystem>() && !child.GetComponent<Projector>()) {
                listToAdd.Add(child);
                SetBones(child, listToAdd);
            }
        }
    }

    List<Transform> Check4Renderers()
    {
        // Убираем из списка кости, у которых есть рендерер.
        // Walks backwards, so a removal never skips the next bone.
        for (int i = playerBones.Count - 1; i >= 0; i--) {
            if (playerBones[i].GetComponent<Renderer>() != null) {
                playerBones.RemoveAt(i);
            }
        }
        return playerBones;
    }
}
