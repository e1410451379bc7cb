/*
 * Indexes eight intersection rays, 0 to 7; eIRI_MAX equals 8, their count.
 */
using UnityEngine;

    public enum INTERSECTION_RAY_INDEX
    {
        eIRI_1ST = 0,
        eIRI_2ND,
        eIRI_3RD,
        eIRI_4TH,
        eIRI_5TH,
        eIRI_6TH,
        eIRI_7TH,
        eIRI_8TH,

        eIRI_MAX
    }
