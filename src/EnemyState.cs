/// <summary>
/// States read by Jogador.DeterminePlayerState.
/// </summary>
public enum EnemyState
{
    Patrolling, // Estado de patrulha
    Chasing,    // Estado de perseguição
    Investigating, // Estado de investigação
    /// <summary>
    /// Neither Patrolling nor Stunned affects the player state, so both count as hidden.
    /// </summary>
    Stunned     // Estado atordoado
}
