/*
 * Turns a trigger zone into a noise trap: while the player stands in it and is moving, it plays
 * its sound and sends nearby enemies that are not already chasing to investigate the player's
 * position.
 */
using System.Collections.Generic;
using UnityEngine;

public class Armadilha : MonoBehaviour
{
    public List<Inimigo> inimigos;
    public Jogador jogador;
    public Transform boneco;
    public AudioSource som;
    // Start is called before the first frame update
    void Start()
    {
        inimigos = new List<Inimigo>(FindObjectsOfType<Inimigo>());
        jogador = FindObjectOfType<Jogador>();
        boneco = jogador.GetComponent<Transform>();
        som = GetComponent<AudioSource>();
        som.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnTriggerStay(Collider pisada)
    {
        if(pisada.CompareTag("Jogador") && jogador.Movendo())
        {
            Alertar();
            // The sound is checked first so it is not restarted on every physics step the player
            // stays inside.
            if(!som.isPlaying)
            {
                som.Play();
            }
        }
    }
    void Alertar()
    {
        foreach (Inimigo inimigo in inimigos)
        {
            Transform inimigoTransform = inimigo.GetComponent<Transform>();
            // Distance is measured from the player, not from the trap; an enemy 5 units away is
            // alerted, one 7 units away is not.
            if(Vector3.Distance(boneco.position, inimigoTransform.position) <= 6)
            {
                if(inimigo.ObterEstadoAtual() != EstadoDoInimigo.Perseguindo)
                {
                    inimigo.investigando = false;
                    inimigo.ultimaPosicaoConhecida = boneco.position;
                    // The confused sound plays only while cooldown is false, and setting it true
                    // keeps later alerts silent for that enemy.
                    if (!inimigo.cooldown)
                    {
                        inimigo.confused.Play();
                        inimigo.cooldown = true;
                    }
                    inimigo.MudarEstado(EstadoDoInimigo.Investigando);

                }
            }
        }
    }
}
