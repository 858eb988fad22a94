/*
 * Switches scene, enemy and person materials between a normal look and a tinted look. Start puts
 * every material on a normal shader with a white _Color. Setting snooperEffect switches them to
 * the erpaoshou shaders (true) or back (false), then passes the flag to each living enemy. The
 * normal shader for a listed material is chosen by its name. The materials are changed in place,
 * not copied, so every renderer that uses one of them shows the change.
 */
using UnityEngine;
using System.Collections.Generic;

public class SnooperEffect : MonoBehaviour
{
    #region 编辑
    public Material m_EnemyMaterial;
    public Material m_EnemyBossMaterial;
    public Texture m_EnemyTextrue;

    public Texture m_EnemyBossTexutre;

    public Material m_PersonMaterial;

    public Texture m_PersonTextrue;


    public Material m_PersonMaterial2;

    public Texture m_PersonTextrue2;


    public Material m_BoxMaterial;

    public Texture m_BoxTextrue;

    public Terrain m_Terrain;

   
    #endregion


 

    /// <summary>
    /// Scene materials, handled by name. m_MaterialTextures must hold at least as many entries,
    /// because snooperMaterial reads it at the same index.
    /// </summary>
    public List<Material> m_Materials = new List<Material>();
    public List<Texture> m_MaterialTextures = new List<Texture>();
	void Start () 
	{
     
        SnooperInit();
 
     
	}

    void SnooperInit()
    {
        // White is the neutral tint for every material reset here.
        Color nowColor = Color.white;

        foreach (Material item in m_Materials)
        {
            // The listed names get a transparent diffuse shader, two other names get
            // self-illuminated, and all the rest get mobile diffuse. Names must match exactly,
            // including case.
            if (item.name.Equals("2_beijing") ||
                item.name.Equals("4_cao_xiao") ||
                item.name.Equals("17_huanjingA") ||
                item.name.Equals("18_huanjingB") ||
                item.name.Equals("19_huanjingC") ||
                item.name.Equals("20_huanjingD") ||
                item.name.Equals("21_huanjingE") ||
                item.name.Equals("26_lvshu") ||
                item.name.Equals("44_shuyeA") ||
                item.name.Equals("45_tengman") ||
                item.name.Equals("53_yuanshan") ||
                item.name.Equals("58_zhedangwu_shiqiang") ||
                item.name.Equals("60_zhongyuanshan"))
            {
                item.shader = Shader.Find(
                    "Transparent/Diffuse");

            }
            else if (item.name.Equals("52_youtong_c") ||
                     item.name.Equals("32_ribenqi_c"))
            {
                item.shader = Shader.Find(
                   "Self-Illumin/Diffuse");
            }
            else
            {
                item.shader = Shader.Find(
                    "Mobile/Diffuse");
            }
            // This overwrites any _Color set earlier, such as a tint left by snooperMaterial.
            item.SetColor("_Color", nowColor);
          


        }

        // The enemy, boss and both person materials go back to the self-illuminated shader with
        // white.
        m_EnemyMaterial.shader = Shader.Find(
            "Self-Illumin/Diffuse");
        m_EnemyMaterial.SetColor("_Color", nowColor);

        m_EnemyBossMaterial.shader = 
            Shader.Find("Self-Illumin/Diffuse");

        m_EnemyBossMaterial.SetColor("_Color", nowColor);

        m_PersonMaterial.shader = 
            Shader.Find("Self-Illumin/Diffuse");

        m_PersonMaterial.SetColor("_Color", nowColor);

        m_PersonMaterial2.shader = 
            Shader.Find("Self-Illumin/Diffuse");
    
        m_PersonMaterial2.SetColor("_Color", nowColor);

        // This clears any custom terrain material, so the terrain starts without a template.
        if(m_Terrain != null)
        {
            m_Terrain.materialTemplate = null;
        }

    }



    /// <summary>
    /// Write-only property: the setter recolours the materials first, then informs each enemy. It
    /// has no getter, so the current state is not stored here.
    /// </summary>
    public bool snooperEffect
    {
        set
        {
            snooperMaterial(value);

            // Enemies with Blood of 0 or less are skipped, and so are those without an EnemySet
            // component.
            foreach (Enemy enemy in EnemyController.getInstance.Enemies.Values)
            {
                if (enemy.m_enemyHealth.Blood > 0)
                {
                    EnemySet enemySet = enemy.GetComponent<EnemySet>();
                    if (enemySet != null)
                    {
                        enemySet.setSnooper(value);
                    }
                }
            }
        }
    }

    void snooperMaterial(bool isOpen)
    {

         if(isOpen)
         {
             // Scene materials receive first and end as _Color and _Color2. Person-type materials
             // receive personFirst and personEnd.
             Color first = new Color(0.0156862745f, 0.1372549019f, 0.1607843137f,
                 1f);

             Color end = new Color(0.1607843137f, 0.09803921569f, 0.2784313725f, 1);

             Color personFirst = Color.white;

             Color personEnd = new Color(1f, 0.2627450980f, 0f, 1f);
       

             for(int i = 0; i < m_Materials.Count; i++)
             {

                 // Only this one name gets the person shader and colours; every other material in
                 // the list gets the scene shader.
                 if (m_Materials[i].name.Equals("52_youtong_c"))
                 {

                     // Only this temporary material's shader is copied to the target. The
                     // temporary is then destroyed, and Unity defers that until the end of the
                     // frame.
                     Material mat = new Material(
                         Shader.Find("erpaoshou/snooper_person"));

                     mat.SetTexture("_MainTex", m_MaterialTextures[i]);

                     // Colours go on the target material itself, not on the temporary.
                     m_Materials[i].SetColor("_Color", personFirst);

                     m_Materials[i].SetColor("_Color2", personEnd);

                     m_Materials[i].shader = mat.shader;
                     Destroy(mat);

                 }
                 else
                 {

                     Material mat = new Material(
                         Shader.Find("erpaoshou/snooper_scene"));

                     mat.SetTexture("_MainTex", m_MaterialTextures[i]);

                     m_Materials[i].SetColor("_Color", first);

                     m_Materials[i].SetColor("_Color2", end);

                     m_Materials[i].shader = mat.shader;
                     Destroy(mat);
                 }

             }

             // The same build, copy and destroy steps repeat for the enemy, boss and both person
             // materials, each using the person colours.
             Material EnemyMat = new Material(
                Shader.Find("erpaoshou/snooper_person"));

             EnemyMat.SetTexture("_MainTex", m_EnemyTextrue);

             m_EnemyMaterial.SetColor("_Color", personFirst);

             m_EnemyMaterial.SetColor("_Color2", personEnd);

             m_EnemyMaterial.shader = EnemyMat.shader;
             Destroy(EnemyMat);

             Material EnemyMatBoss = new Material(
           Shader.Find("erpaoshou/snooper_person"));

             EnemyMatBoss.SetTexture("_MainTex",
                 m_EnemyBossTexutre);

             m_EnemyBossMaterial.SetColor("_Color", personFirst);

             m_EnemyBossMaterial.SetColor("_Color2", personEnd);

             m_EnemyBossMaterial.shader = EnemyMatBoss.shader;
             Destroy(EnemyMatBoss);


             Material PersonMat = new Material(
               Shader.Find("erpaoshou/snooper_person"));

             PersonMat.SetTexture("_MainTex", m_PersonTextrue);

             m_PersonMaterial.SetColor("_Color", personFirst);

             m_PersonMaterial.SetColor("_Color2", personEnd);

             m_PersonMaterial.shader = PersonMat.shader;
             Destroy(PersonMat);


             Material PersonMat2 = new Material(
            Shader.Find("erpaoshou/snooper_person"));

             PersonMat2.SetTexture("_MainTex", m_PersonTextrue2);

             m_PersonMaterial2.SetColor("_Color", personFirst);

             m_PersonMaterial2.SetColor("_Color2", personEnd);

             m_PersonMaterial2.shader = PersonMat2.shader;
             Destroy(PersonMat2);

             // Unlike the others, the terrain keeps the new material as its template, so it is not
             // destroyed here; the off branch destroys it.
             if(m_Terrain != null)
             {
                 Material terrainMat = new Material(
                     Shader.Find("erpaoshou/snooper_scene"));

                 
                 terrainMat.SetColor("_Color", first);

                 terrainMat.SetColor("_Color2", end);

                 m_Terrain.materialTemplate = terrainMat;
             }


         }
         else
         {
             // Same reset as SnooperInit: shaders chosen by name, plus a white _Color for every
             // material.
             Color nowColor = Color.white;
             foreach (Material item in m_Materials)
             {
                 if (item.name.Equals("2_beijing") ||
                     item.name.Equals("4_cao_xiao") ||
                     item.name.Equals("17_huanjingA") ||
                     item.name.Equals("18_huanjingB") ||
                     item.name.Equals("19_huanjingC") ||
                     item.name.Equals("20_huanjingD") ||
                     item.name.Equals("21_huanjingE") ||
                     item.name.Equals("26_lvshu") ||
                     item.name.Equals("44_shuyeA") ||
                     item.name.Equals("45_tengman") ||
                     item.name.Equals("53_yuanshan") ||
                     item.name.Equals("58_zhedangwu_shiqiang") ||
                     item.name.Equals("60_zhongyuanshan"))
                 {
                     item.shader = Shader.Find(
                         "Transparent/Diffuse");

                 }else if (item.name.Equals("52_youtong_c")||
                            item.name.Equals("32_ribenqi_c"))
                 {
                     item.shader = Shader.Find(
                        "Self-Illumin/Diffuse");
                 }
                 else
                 {
                     item.shader = Shader.Find(
                         "Mobile/Diffuse");
                 }
                 item.SetColor("_Color", nowColor);
               


             }

             m_EnemyMaterial.shader = Shader.Find(
                 "Self-Illumin/Diffuse");
             m_EnemyMaterial.SetColor("_Color", nowColor);

             m_EnemyBossMaterial.shader =
                 Shader.Find("Self-Illumin/Diffuse");

             m_EnemyBossMaterial.SetColor("_Color", nowColor);

             m_PersonMaterial.shader =
                 Shader.Find("Self-Illumin/Diffuse");

             m_PersonMaterial.SetColor("_Color", nowColor);

             m_PersonMaterial2.shader =
                 Shader.Find("Self-Illumin/Diffuse");

             m_PersonMaterial2.SetColor("_Color", nowColor);

             if(m_Terrain != null)
             {
                 // Destroys the template material before the reference is cleared.
                 Destroy(m_Terrain.materialTemplate);
                 m_Terrain.materialTemplate = null;
             }
         }
    }


   

	
}
