namespace IXVEVAN.Models.DeviceModels
{
    /// <summary>
    /// 各型号类保留
    /// </summary>
    public  class  DeviceModel
    {
    }
}
