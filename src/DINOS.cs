/*
 * Lists fifteen dinosaur kinds from BABY_TREX at 0 to TREX at 14; COUNT equals 15, the number of
 * kinds.
 */
using UnityEngine;

public enum DINOS
{
    BABY_TREX = 0,
    STEGOSAURUS,
    GALLIMIMUS,
    VELECIRAPTOR,
    TRICERATOPS,
    RHAMPHORYNCHUS,
    ORNITHOCHEIRUS,
    PTERODACTYL,
    QUETZALCOATLUS,
    PTERANODON,
    MEGARAPTOR,
    PARASAUROLOPHUS,
    BACKTHORN,
    CERATOSAURUSI,
    TREX,
    COUNT
};
