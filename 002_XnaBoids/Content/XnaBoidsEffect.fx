// XnaBoids のエフェクト (最も簡単な形)
// BasicTech: ボイド (g_World, g_ViewProj, 平行光源) / TransformTech: 軌跡・衝突線球 (g_WorldViewProj)
// RenderSphereTech: 線球 (g_ViewProj, カメラ距離 g_Len で遠くを暗く)

float4x4 g_WorldViewProj;
float4x4 g_World;
float4x4 g_World_inv;
float4x4 g_ViewProj;
float4 g_Light_dir;
float4 g_color0;
float4 g_color1;
float g_Len;

struct VS_OUTPUT
{
    float4 Pos : POSITION;
    float4 Color : COLOR0;
};

VS_OUTPUT BasicVS(float4 Pos : POSITION, float3 Normal : NORMAL, float4 Color : COLOR0)
{
    VS_OUTPUT Out;
    Out.Pos = mul(mul(Pos, g_World), g_ViewProj);
    float3 light = mul(g_Light_dir.xyz, (float3x3)g_World_inv);
    Out.Color = Color * (g_color0 - g_color1 + g_color1 * max(0, dot(Normal, light)));
    return Out;
}

VS_OUTPUT TransformVS(float4 Pos : POSITION, float4 Color : COLOR0)
{
    VS_OUTPUT Out;
    Out.Pos = mul(Pos, g_WorldViewProj);
    Out.Color = Color;
    return Out;
}

VS_OUTPUT RenderSphereVS(float4 Pos : POSITION, float4 Color : COLOR0)
{
    VS_OUTPUT Out;
    Out.Pos = mul(Pos, g_ViewProj);
    Out.Color = float4(Color.rgb * saturate(g_Len / Out.Pos.w), Color.a);
    return Out;
}

float4 ColorPS(VS_OUTPUT In) : COLOR0
{
    return In.Color;
}

technique BasicTech
{
    pass P0
    {
        VertexShader = compile vs_2_0 BasicVS();
        PixelShader = compile ps_2_0 ColorPS();
    }
}

technique TransformTech
{
    pass P0
    {
        VertexShader = compile vs_2_0 TransformVS();
        PixelShader = compile ps_2_0 ColorPS();
    }
}

technique RenderSphereTech
{
    pass P0
    {
        VertexShader = compile vs_2_0 RenderSphereVS();
        PixelShader = compile ps_2_0 ColorPS();
    }
}
