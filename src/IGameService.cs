/*
 * Contract for services; ServiceCenter calls each service's Init when it is enabled.
 */
using UnityEngine;

public interface IGameService
{
    void Init();
}
