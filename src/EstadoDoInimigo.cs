/// <summary>
/// Enemy states in the Portuguese naming; Jogador uses EnemyState instead.
/// </summary>
public enum EstadoDoInimigo
{
    Patrulhando,
    Perseguindo,
    /// <summary>
    /// Same three states as EnemyState, minus Stunned.
    /// </summary>
    Investigando
}
