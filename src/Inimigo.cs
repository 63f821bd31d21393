using UnityEngine;

/// <summary>
/// Guard: chases the player until it loses sight of him, investigates the last known position,
/// then returns to patrol. The security camera and the floor trap change its state.
/// </summary>
public class Inimigo : MonoBehaviour
{
    public float velocidade = 3f;                   // Velocidade ao andar
    public float tempoParaPerderDeVista = 3f;       // Tempo sem ser visto até perder o jogador
    public float tempoDeBusca = 5f;                 // Tempo investigando antes de voltar a patrulhar
    public bool investigando;                       // Busca em andamento; limpo a cada novo alerta
    public Vector3 ultimaPosicaoConhecida;
    public bool cooldown;                           // Som de confusão já tocado nesta busca
    public AudioSource confused;
    public float perderDeVistaTempoAtual;

    private EstadoDoInimigo estado = EstadoDoInimigo.Patrulhando;
    private float tempoBuscando;
    private Jogador jogador;

    void Start()
    {
        jogador = FindObjectOfType<Jogador>();
    }

    void Update()
    {
        if (estado == EstadoDoInimigo.Perseguindo)
        {
            Andar(jogador.transform.position);
            // A câmera de segurança zera este tempo enquanto vê o jogador
            perderDeVistaTempoAtual += Time.deltaTime;
            if (perderDeVistaTempoAtual >= tempoParaPerderDeVista)
            {
                ultimaPosicaoConhecida = jogador.transform.position;
                investigando = false;
                MudarEstado(EstadoDoInimigo.Investigando);
            }
        }
        else if (estado == EstadoDoInimigo.Investigando)
        {
            if (!investigando)
            {
                // Novo alerta: a busca recomeça
                investigando = true;
                tempoBuscando = 0f;
            }
            Andar(ultimaPosicaoConhecida);
            tempoBuscando += Time.deltaTime;
            if (tempoBuscando >= tempoDeBusca)
            {
                investigando = false;
                cooldown = false;
                MudarEstado(EstadoDoInimigo.Patrulhando);
            }
        }
    }

    void Andar(Vector3 alvo)
    {
        transform.position = Vector3.MoveTowards(transform.position, alvo, velocidade * Time.deltaTime);
    }

    public EstadoDoInimigo ObterEstadoAtual()
    {
        return estado;
    }

    public void MudarEstado(EstadoDoInimigo novoEstado)
    {
        estado = novoEstado;
    }

    public EnemyState GetCurrentState()
    {
        switch (estado)
        {
            case EstadoDoInimigo.Perseguindo: return EnemyState.Chasing;
            case EstadoDoInimigo.Investigando: return EnemyState.Investigating;
            default: return EnemyState.Patrolling;
        }
    }
}
