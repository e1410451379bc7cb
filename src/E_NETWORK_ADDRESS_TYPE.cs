/// <summary> @쿼타 엔진에서 도메인 입력방식 선택 </summary>
internal enum E_NETWORK_ADDRESS_TYPE
{
    /// <summary> 아이피 타입 </summary>
    eNAT_IPADDRESS,
    /// <summary> 도메인 타입 </summary>
    eNAT_DOMAIN
}
