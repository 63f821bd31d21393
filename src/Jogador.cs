using UnityEngine;
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Drives movement, first-aid healing, pickups and the on-screen texts; every UI field, the
/// animator and the enemies list must be assigned in the Inspector or Update throws every frame.
/// </summary>
public class Jogador : MonoBehaviour
{
    public float speed = 6f;                    // Velocidade normal do jogador
    public float gravity = -9.81f;              // Força da gravidade
    public int maxHearts = 5;                   // Número máximo de corações
    public float maxEnergy = 100f;              // Energia máxima (em %)
    public int maxFirstAids = 5;                // Número máximo de kits de primeiros socorros
    /// <summary>
    /// Seconds the heal button must be held before one kit is used.
    /// </summary>
    public float useFirstAidTime = 2f;          // Tempo necessário para usar o kit de primeiros socorros

    private CharacterController controller;     // Referência ao componente CharacterController
    private Vector3 velocity;                   // Vetor de velocidade atual do jogador
    public int currentHearts;                  // Quantidade atual de corações
    public float currentEnergy;                 // Energia atual
    public int currentFirstAids;               // Quantidade atual de kits de primeiros socorros
    private float firstAidUseTimer;             // Timer para usar o kit de primeiros socorros
    private bool movendo;                       // Se o jogador se moveu neste quadro

    public TMP_Text healthText;                 // Texto da UI para o sistema de vida
    public TMP_Text energyText;                 // Texto da UI para o sistema de energia
    public TMP_Text firstAidText;               // Texto da UI para o sistema de kits de primeiros socorros
    public TMP_Text playerStateText;            // Texto da UI para o estado do jogador
    public Image firstAidTimerWheel;            // Reloginho para determinar quem rápido o jogador deve usar o kit de primeiros socorros

    public List<Inimigo> enemies;               // Lista de inimigos para determinar o estado do jogador
    public Animator animator;                   // Player animator

    void Start()
    {
        controller = GetComponent<CharacterController>();
        // Starts at full health and energy but with no kits, so healing needs a pickup first.
        currentHearts = maxHearts;
        currentEnergy = maxEnergy;
        currentFirstAids = 0;
        UpdateUI();
    }

    void Update()
    {
        HandleMovement(); // Controle do movimento do jogador
        HandleFirstAid(); // Lógica para usar o kit de primeiros socorros
        UpdateUI(); // Atualiza a interface do jogador
    }

    void HandleMovement()
    {
        // Recebe input do jogador para o eixo horizontal (A/D ou setas esquerda/direita)
        float horizontal = Input.GetAxis("Horizontal");
        // Recebe input do jogador para o eixo vertical (W/S ou setas para cima/baixo)
        float vertical = Input.GetAxis("Vertical");

        // Calcula a direção do movimento com base nos inputs
        Vector3 move = new Vector3(horizontal, 0f, vertical);
        // Evita que o movimento na diagonal seja mais rápido
        if (move.magnitude > 1f)
        {
            // Stick or diagonal input can reach a length of about 1.41; normalising keeps diagonal
            // speed at speed instead of about 8.5 units per second.
            move.Normalize();
        }

        // Interage com o CharacterController para mover o jogador
        controller.Move(move * speed * Time.deltaTime);

        // Adiciona gravidade ao jogador
        velocity.y += gravity * Time.deltaTime; // Aplica a gravidade ao componente Y da velocidade
        controller.Move(velocity * Time.deltaTime); // Move o jogador com base na velocidade ajustada
        if (controller.isGrounded && velocity.y < 0)
        {
            velocity.y = 0f; // No chão a queda acumulada é zerada
        }


        // Vira o jogador na direção em que ele está se movendo
        if (move != Vector3.zero)
        {
            // Define a rotação do jogador com base na direção do movimento
            Quaternion targetRotation = Quaternion.LookRotation(move);
            // Suaviza a rotação em direção ao movimento
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 10f);
        }

        // Same zero test as the rotation, so the walk animation and turning always agree.
        movendo = move != Vector3.zero;
        animator.SetBool("isWalking", move != Vector3.zero);
    }

    /// <summary>
    /// Holding the button fills the timer; each kit used starts it again, so one kit is used per
    /// useFirstAidTime held.
    /// </summary>
    void HandleFirstAid()
    {
        // Verifica se o jogador está segurando o botão específico para usar o kit de primeiros socorros
        if (Input.GetButton("UpButton"))
        {
            firstAidUseTimer += Time.deltaTime; // Incrementa o timer com base no tempo passado
            // The kit check sits here, so the timer still fills with zero kits; UseFirstAid also
            // checks again and skips a kit when health is full.
            if (firstAidUseTimer >= useFirstAidTime && currentFirstAids > 0)
            {
                UseFirstAid(); // Usa o kit de primeiros socorros
            }
        }
        else
        {
            // Releasing early loses all progress; there is no partial credit.
            firstAidUseTimer = 0f; // Reseta o timer se o botão não estiver sendo pressionado
        }

        // Atualiza o preenchimento do temporizador do kit de primeiros socorros
        firstAidTimerWheel.fillAmount = firstAidUseTimer / useFirstAidTime;
    }

    /// <summary>
    /// Damage is one heart per call and never goes below zero; at zero it only logs a message.
    /// </summary>
    public void TakeDamage()
    {
        // Lógica para reduzir a quantidade de corações do jogador ao ser pego
        if (currentHearts > 0)
        {
            currentHearts -= 1; // Reduz a quantidade de corações
            if (currentHearts == 0)
            {
                Debug.Log("Game Over");
            }
        }
    }

    /// <summary>
    /// Clamped at zero; a negative amount would raise energy above maxEnergy.
    /// </summary>
    public void UseEnergy(float amount)
    {
        // Lógica para reduzir a energia do jogador ao correr
        currentEnergy = Mathf.Max(0, currentEnergy - amount); // Reduz a energia garantindo que não vá abaixo de zero
    }

    public bool Movendo()
    {
        return movendo;
    }

    public int GetCurrentLife()
    {
        return currentHearts;
    }

    public float GetStamina()
    {
        return currentEnergy;
    }

    public bool GetTiredness()
    {
        return currentEnergy <= 0;
    }

    public EstadoAtual ObterEstado()
    {
        switch (DeterminePlayerState())
        {
            case "Alerta": return EstadoAtual.Visto;
            case "Procurado": return EstadoAtual.Procurado;
            default: return EstadoAtual.Escondido;
        }
    }

    public void ReplenishEnergy()
    {
        // Lógica para recuperar a energia do jogador se estiver em campo seguro
        currentEnergy = maxEnergy;
    }

    public void UseFirstAid()
    {
        // Lógica para usar o kit de primeiros socorros e recuperar as corações
        if (currentFirstAids > 0 && currentHearts < maxHearts)
        {
            // Guarded by currentHearts < maxHearts, so a kit is never spent at full health.
            currentHearts += 1; // Recupera um coração
            currentFirstAids -= 1; // Reduz um kit de primeiros socorros
            firstAidUseTimer = 0f; // Cada kit pede um novo tempo segurando o botão
        }
    }

    public void CollectFirstAid()
    {
        // Lógica para pegar kits de primeiros socorros no mapa
        if (currentFirstAids < maxFirstAids)
        {
            // At the cap the kit is not counted, but OnTriggerEnter still destroys the pickup.
            currentFirstAids += 1; // Incrementa a quantidade de kits de primeiros socorros
        }
    }

    public void CollectBattery()
    {
        // Lógica para recuperar energia completamente ao pegar uma bateria no mapa
        ReplenishEnergy(); // Chama o método para recuperar a energia
    }

    /// <summary>
    /// Tags are tested in this order and only the first match acts; a safe zone refills energy each
    /// time it is entered, and its object is kept.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Battery"))
        {
            CollectBattery(); // Coleta a bateria e recupera a energia
            Destroy(other.gameObject); // Destroi a bateria após a coleta
        }
        else if (other.CompareTag("FirstAid"))
        {
            CollectFirstAid(); // Coleta um kit de primeiros socorros
            Destroy(other.gameObject); // Destroi o kit de primeiros socorros após a coleta
        }
        else if (other.CompareTag("SafeZone"))
        {
            ReplenishEnergy(); // Recupera a energia do jogador em uma zona segura
        }
    }

    void UpdateUI()
    {
        // Atualiza os textos de interface
        healthText.text = $"{currentHearts}/{maxHearts} Vida";
        // Prints the raw float, so 99.5 shows as "99.5% Energia"; the value is not rounded.
        energyText.text = $"{currentEnergy}% Energia";
        firstAidText.text = $"Cura {currentFirstAids}/{maxFirstAids}";
        playerStateText.text = DeterminePlayerState(); // Atualiza o estado do jogador
    }

    /// <summary>
    /// Chasing beats Investigating: one chasing enemy gives "Alerta" whatever the others do. An
    /// empty list gives "Escondido".
    /// </summary>
    private string DeterminePlayerState()
    {
        bool detected = false;
        bool looking = false;

        // Verifica o estado dos inimigos na cena
        foreach (Inimigo enemy in enemies)
        {
             EnemyState state = enemy.GetCurrentState();
            if (state == EnemyState.Chasing)
            {
                detected = true;
                // Leaving early is safe, because nothing else can outrank Chasing.
                break; // Se algum inimigo está perseguindo, o jogador deve ver "Alerta"
            }
            else if (state == EnemyState.Investigating)
            {
                looking = true; // Se algum inimigo está investigando
            }
        }

        if (detected)
        {
            return "Alerta"; // Se o jogador foi detectado
        }
        if (looking)
        {
            return "Procurado"; // Se o jogador está sendo investigado
        }
        return "Escondido"; // Estado padrão quando o jogador não foi detectado nem está sendo procurado
    }
}
