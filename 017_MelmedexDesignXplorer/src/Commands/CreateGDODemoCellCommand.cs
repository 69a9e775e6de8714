/*
 * Builds a DOE cell from a fixed parameter layout instead of from a live model. The layout is
 * written as XML and loaded into a new parameter manager: inputs X, Y and Z use the template with
 * Input access, and COSX, SINX and COSXPYPZ use the template with Output access. Execute rewrites
 * each parameter's attributes and caption, then hands the result of Duplicate to a new session
 * context named by a fresh GUID string. That same string goes to every parameter data object and
 * to the meta model, which ties them to the session. The container is then filled with a
 * parametric context and a DOE model object, added to the project and linked to an evaluation
 * container. All parameter-manager work runs under the shared Addin.Locker;
 * ResumeDemoModeParameters takes it again on the same thread, which C# locks allow.
 */
using System;
using System.IO;
using System.Text;
using Melviren.ParameterManager.Unmanaged;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.SessionManager;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Utilities;



namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// A command to create DOE Update cell.
    /// Serves as a cell for the demo mode.
    /// </summary>
    [Command("CreateGDODemoCell", Exposure = ExposureLevel.Commands, Namespace = "Parameters")]
    public class CreateGDODemoCellCommand : ICommand
    {


        /// <summary>
        /// Command parameter used both as the container name passed to AddContainer and as the name
        /// given to the DOE model data object, so both carry the same text.
        /// </summary>
        [Parameter()]
        public String Name;

        [Parameter(IsOptional=true)]
        public DataReference System;

        /// <summary>
        /// Output of the command, filled near the end of Execute with the reference that
        /// context.Project.AddContainer returned for the new container.
        /// </summary>
        [Parameter()]
        public Output<DataContainerReference> CreatedContainer;

        /// <summary>
        /// Loads the fixed parameter layout into paramMgr by writing it to a temporary file and
        /// passing that path to Resume, then deleting the file. The caller supplies a freshly
        /// constructed manager; after this call its AllParameters holds the six parameters declared
        /// in the XML.
        /// </summary>
        private static void ResumeDemoModeParameters(IParameterManagerItf paramMgr)
        {
            // The temp file path is the same for every call, so the write, Resume and delete must
            // not interleave between threads. The lock keeps one caller's file from being
            // overwritten or deleted while another is still resuming from it.
            lock (Addin.Locker)
            {            
            // Path.GetTempPath gives the current user's temp folder, and Path.Combine appends the
            // fixed file name. Every call therefore writes to the same path.
            String tempPath = Path.Combine(Path.GetTempPath(), "xyz.params");

            // The text is a verbatim string, so the single quotes in the XML need no escaping.
            // WriteAllText replaces any existing file at the path. ASCII encoding matches the
            // declared UTF-8 here because the text contains only ASCII characters. Each parameter
            // refers to one of the two templates by TemplateID, and all six carry a ParameterSetID
            // attribute equal to the one ParameterSet declared.
            File.WriteAllText(tempPath,
@"<?xml version='1.0' encoding='UTF-8' standalone='no' ?>
<ParameterManager Version='110'>

  <ParameterTemplates>
    <ParameterTemplate ID='33278CC9-466F-43eb-8190-B191A169C4F8'>
      <Access>Input</Access>
      <LowerBound>-Infinity</LowerBound>
      <UpperBound>Infinity</UpperBound>
    </ParameterTemplate>
    <ParameterTemplate ID='5B819EE9-4D95-4183-9B45-C27DD252104F'>
      <Access>Output</Access>
      <LowerBound>-Infinity</LowerBound>
      <UpperBound>Infinity</UpperBound>
    </ParameterTemplate>
  </ParameterTemplates>

  <DistributionManager/>

  <ParameterSets>
    <ParameterSet ID='f25ac726-1d97-413f-babf-0dde2b9ec3e5'/>
  </ParameterSets>

  <ExpressionIds>
    <ID>P2</ID>
    <ID>P4</ID>
    <ID>P6</ID>
    <ID>P1</ID>
    <ID>P3</ID>
    <ID>P5</ID>
  </ExpressionIds>

  <Parameter ID='6eab993a-2fc8-4275-bd7b-40ac381df54e'>
    <TemplateID>33278CC9-466F-43eb-8190-B191A169C4F8</TemplateID>
    <ParameterNature>0</ParameterNature>
    <Caption>X</Caption>
    <ExpressionID>P1</ExpressionID>
    <ValueContainer>
      <CurrentValue>1.5</CurrentValue>
      <InitialValue>1.5</InitialValue>
      <ValueTypes>
        <ValueMapping>
          <Enabled>true</Enabled>
          <Index>0</Index>
          <ArraySelection>0</ArraySelection>
          <StepValueType>2</StepValueType>
        </ValueMapping>
        <ValueMapping>
          <Enabled>true</Enabled>
          <Index>1</Index>
          <ArraySelection>0</ArraySelection>
          <StepValueType>2</StepValueType>
        </ValueMapping>
      </ValueTypes>
      <DoubleValues>
        <Value>-1.79769313486e+308</Value>
        <Value>1.79769313486e+308</Value>
      </DoubleValues>
      <LongValues/>
      <ArrayValues/>
      <StringValues/>
      <InvalidState>false</InvalidState>
      <NewUpperBound>1.79769313486e+308</NewUpperBound>
      <NewLowerBound>-1.79769313486e+308</NewLowerBound>
    </ValueContainer>
    <Attributes>
      <Attribute ID='eacb15c8-edee-4384-bb1d-53cadb9f6d70'>
        <Name>Continuous</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>0</Type>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Type>0</Type>
            <IntegerValue>1</IntegerValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='ffa0139e-a3cd-42f8-9250-6d818db80d4d'>
        <Name>Input</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>0</Type>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Type>0</Type>
            <IntegerValue>1</IntegerValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='fcecf45c-9afd-47aa-b890-b263671bde8f'>
        <Name>Published</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>0</Type>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Type>0</Type>
            <IntegerValue>1</IntegerValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='42ac2fcf-fac9-4cfc-b750-2e22bd255751'>
        <Name>ParameterSetID</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>2</Type>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Type>2</Type>
            <StringValue>f25ac726-1d97-413f-babf-0dde2b9ec3e5</StringValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='7cd6fdf9-eb96-4940-b923-7a5baee4f0b6'>
        <Name>Dirty</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>0</Type>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Type>0</Type>
            <IntegerValue>1</IntegerValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='9c64cc8e-6b73-4860-8bc8-6b1a9e712e55'>
        <Name>Source</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>2</Type>
            <Name>MELMEDEX</Name>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Name>MELMEDEX</Name>
            <Type>2</Type>
            <StringValue>MELMEDEX</StringValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='e77259d6-bda6-4099-8f50-1d84d530a0fa'>
        <Name>Name</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>2</Type>
            <Name>MELMEDEX</Name>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Name>MELMEDEX</Name>
            <Type>2</Type>
            <StringValue>X</StringValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
    </Attributes>
  </Parameter>

  <Parameter ID='3383eaa0-43d1-4199-949a-0e480ebc2cb1'>
    <TemplateID>33278CC9-466F-43eb-8190-B191A169C4F8</TemplateID>
    <ParameterNature>0</ParameterNature>
    <Caption>Y</Caption>
    <ExpressionID>P2</ExpressionID>
    <ValueContainer>
      <CurrentValue>0.5</CurrentValue>
      <InitialValue>0.5</InitialValue>
      <ValueTypes>
        <ValueMapping>
          <Enabled>true</Enabled>
          <Index>0</Index>
          <ArraySelection>0</ArraySelection>
          <StepValueType>2</StepValueType>
        </ValueMapping>
        <ValueMapping>
          <Enabled>true</Enabled>
          <Index>1</Index>
          <ArraySelection>0</ArraySelection>
          <StepValueType>2</StepValueType>
        </ValueMapping>
      </ValueTypes>
      <DoubleValues>
        <Value>-1.79769313486e+308</Value>
        <Value>1.79769313486e+308</Value>
      </DoubleValues>
      <LongValues/>
      <ArrayValues/>
      <StringValues/>
      <InvalidState>false</InvalidState>
      <NewUpperBound>1.79769313486e+308</NewUpperBound>
      <NewLowerBound>-1.79769313486e+308</NewLowerBound>
    </ValueContainer>
    <Attributes>
      <Attribute ID='cbd85698-55c6-44ae-aa8c-eb237355c9de'>
        <Name>Continuous</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>0</Type>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Type>0</Type>
            <IntegerValue>1</IntegerValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='7fa6b426-fe0f-48ae-86de-e8c3c8f27a99'>
        <Name>Input</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>0</Type>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Type>0</Type>
            <IntegerValue>1</IntegerValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='3ab38679-f9b6-4bcc-89da-857acf862cb1'>
        <Name>Published</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>0</Type>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Type>0</Type>
            <IntegerValue>1</IntegerValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='e0f0a8b9-ff33-4c86-97f0-32da2d5af84c'>
        <Name>ParameterSetID</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>2</Type>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Type>2</Type>
            <StringValue>f25ac726-1d97-413f-babf-0dde2b9ec3e5</StringValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='a28f243a-1c6a-49bd-b131-f4a1b00593ba'>
        <Name>Dirty</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>0</Type>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Type>0</Type>
            <IntegerValue>1</IntegerValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='d3712b86-4cb2-4e7a-b9b8-71f9dfab43fd'>
        <Name>Source</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>2</Type>
            <Name>MELMEDEX</Name>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Name>MELMEDEX</Name>
            <Type>2</Type>
            <StringValue>MELMEDEX</StringValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='a9f0370d-2c1b-4c01-a224-955f69e430d5'>
        <Name>Name</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>2</Type>
            <Name>MELMEDEX</Name>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Name>MELMEDEX</Name>
            <Type>2</Type>
            <StringValue>Y</StringValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
    </Attributes>
  </Parameter>

  <Parameter ID='7ab0241f-599e-4bd9-9ab7-2f1451315f28'>
    <TemplateID>33278CC9-466F-43eb-8190-B191A169C4F8</TemplateID>
    <ParameterNature>0</ParameterNature>
    <Caption>Z</Caption>
    <ExpressionID>P3</ExpressionID>
    <ValueContainer>
      <CurrentValue>1.</CurrentValue>
      <InitialValue>1.</InitialValue>
      <ValueTypes>
        <ValueMapping>
          <Enabled>true</Enabled>
          <Index>0</Index>
          <ArraySelection>0</ArraySelection>
          <StepValueType>2</StepValueType>
        </ValueMapping>
        <ValueMapping>
          <Enabled>true</Enabled>
          <Index>1</Index>
          <ArraySelection>0</ArraySelection>
          <StepValueType>2</StepValueType>
        </ValueMapping>
      </ValueTypes>
      <DoubleValues>
        <Value>-1.79769313486e+308</Value>
        <Value>1.79769313486e+308</Value>
      </DoubleValues>
      <LongValues/>
      <ArrayValues/>
      <StringValues/>
      <InvalidState>false</InvalidState>
      <NewUpperBound>1.79769313486e+308</NewUpperBound>
      <NewLowerBound>-1.79769313486e+308</NewLowerBound>
    </ValueContainer>
    <Attributes>
      <Attribute ID='d2c346dc-ab86-467a-b339-e8044ab4d849'>
        <Name>Continuous</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>0</Type>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Type>0</Type>
            <IntegerValue>1</IntegerValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='583ec34c-9359-4660-b771-1f8b248694bf'>
        <Name>Input</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>0</Type>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Type>0</Type>
            <IntegerValue>1</IntegerValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='9e587ae0-57ec-4847-a0b8-6417394860ef'>
        <Name>Published</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>0</Type>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Type>0</Type>
            <IntegerValue>1</IntegerValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='21195d96-ccc2-4ae6-8cc7-b19393cf40ab'>
        <Name>ParameterSetID</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>2</Type>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Type>2</Type>
            <StringValue>f25ac726-1d97-413f-babf-0dde2b9ec3e5</StringValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='73a83778-2489-40f6-bc9b-67bb0ac316ad'>
        <Name>Dirty</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>0</Type>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Type>0</Type>
            <IntegerValue>1</IntegerValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='3d875cea-ddcb-4a17-92e5-08f96a5a78d7'>
        <Name>Source</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>2</Type>
            <Name>MELMEDEX</Name>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Name>MELMEDEX</Name>
            <Type>2</Type>
            <StringValue>MELMEDEX</StringValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='3b7b8a27-bfd6-4bda-a970-d881aeec0176'>
        <Name>Name</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>2</Type>
            <Name>MELMEDEX</Name>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Name>MELMEDEX</Name>
            <Type>2</Type>
            <StringValue>Z</StringValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
    </Attributes>
  </Parameter>

  <Parameter ID='0c08a4f5-b627-4aea-a34a-b00fa0829de3'>
    <TemplateID>5B819EE9-4D95-4183-9B45-C27DD252104F</TemplateID>
    <ParameterNature>0</ParameterNature>
    <Caption>COSX</Caption>
    <ExpressionID>P4</ExpressionID>
    <ValueContainer>
      <CurrentValue>3.56011817933e-307</CurrentValue>
      <InitialValue>1.6691517044e-307</InitialValue>
      <ValueTypes>
        <ValueMapping>
          <Enabled>true</Enabled>
          <Index>0</Index>
          <ArraySelection>0</ArraySelection>
          <StepValueType>2</StepValueType>
        </ValueMapping>
      </ValueTypes>
      <DoubleValues>
        <Value>1.</Value>
      </DoubleValues>
      <LongValues/>
      <ArrayValues/>
      <StringValues/>
    </ValueContainer>
    <Attributes>
      <Attribute ID='a4cdfe6b-3469-4fc5-973f-40ecb3900f34'>
        <Name>Continuous</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>0</Type>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Type>0</Type>
            <IntegerValue>1</IntegerValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='7b927d19-8067-4208-a130-f2c6866ba2b0'>
        <Name>Output</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>0</Type>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Type>0</Type>
            <IntegerValue>1</IntegerValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='ddc3180c-cf0e-4f84-922d-3712dce75af3'>
        <Name>Published</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>0</Type>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Type>0</Type>
            <IntegerValue>1</IntegerValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='8c866db8-a029-4e8a-8456-572320134ee4'>
        <Name>ParameterSetID</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>2</Type>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Type>2</Type>
            <StringValue>f25ac726-1d97-413f-babf-0dde2b9ec3e5</StringValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='34860393-dd1b-484a-ba67-d36638f731d4'>
        <Name>Dirty</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>0</Type>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Type>0</Type>
            <IntegerValue>1</IntegerValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='6f7855de-1ca6-4fcd-9dd7-40f3667c2687'>
        <Name>Source</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>2</Type>
            <Name>MELMEDEX</Name>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Name>MELMEDEX</Name>
            <Type>2</Type>
            <StringValue>MELMEDEX</StringValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='0cd624ba-8108-40c7-916b-ca40d688d63b'>
        <Name>Name</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>2</Type>
            <Name>MELMEDEX</Name>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Name>MELMEDEX</Name>
            <Type>2</Type>
            <StringValue>COSX</StringValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
    </Attributes>
  </Parameter>

  <Parameter ID='a1f1dea5-9d47-458c-a813-ed00363bcdbf'>
    <TemplateID>5B819EE9-4D95-4183-9B45-C27DD252104F</TemplateID>
    <ParameterNature>0</ParameterNature>
    <Caption>SINX</Caption>
    <ExpressionID>P5</ExpressionID>
    <ValueContainer>
      <CurrentValue>1.28613089262e+248</CurrentValue>
      <InitialValue>8.16650167729e-302</InitialValue>
      <ValueTypes>
        <ValueMapping>
          <Enabled>true</Enabled>
          <Index>0</Index>
          <ArraySelection>0</ArraySelection>
          <StepValueType>2</StepValueType>
        </ValueMapping>
      </ValueTypes>
      <DoubleValues>
        <Value>0.</Value>
      </DoubleValues>
      <LongValues/>
      <ArrayValues/>
      <StringValues/>
    </ValueContainer>
    <Attributes>
      <Attribute ID='1e61ec87-0cb6-4619-b9e6-4b64572259e0'>
        <Name>Continuous</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>0</Type>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Type>0</Type>
            <IntegerValue>1</IntegerValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='7f0563f1-dd08-41f2-bb9e-9d11b03a0158'>
        <Name>Output</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>0</Type>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Type>0</Type>
            <IntegerValue>1</IntegerValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='dedf7481-3fc6-4630-b694-7f8009b30c96'>
        <Name>Published</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>0</Type>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Type>0</Type>
            <IntegerValue>1</IntegerValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='8a9620f2-2cbc-43f2-9b59-6c47520a993f'>
        <Name>ParameterSetID</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>2</Type>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Type>2</Type>
            <StringValue>f25ac726-1d97-413f-babf-0dde2b9ec3e5</StringValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='ff0b4d2a-f8fb-4d3d-ad99-41e3fc5734d5'>
        <Name>Dirty</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>0</Type>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Type>0</Type>
            <IntegerValue>1</IntegerValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='b79812f1-8841-4680-a2ca-0617326c9961'>
        <Name>Source</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>2</Type>
            <Name>MELMEDEX</Name>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Name>MELMEDEX</Name>
            <Type>2</Type>
            <StringValue>MELMEDEX</StringValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='045965c7-7f05-4eec-a425-b03587479856'>
        <Name>Name</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>2</Type>
            <Name>MELMEDEX</Name>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Name>MELMEDEX</Name>
            <Type>2</Type>
            <StringValue>SINX</StringValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
    </Attributes>
  </Parameter>

  <Parameter ID='96e963c4-0f96-4798-b96d-be83b2d71398'>
    <TemplateID>5B819EE9-4D95-4183-9B45-C27DD252104F</TemplateID>
    <ParameterNature>0</ParameterNature>
    <Caption>COSXPYPZ</Caption>
    <ExpressionID>P6</ExpressionID>
    <ValueContainer>
      <CurrentValue>8.80101452526e+078</CurrentValue>
      <InitialValue>1.91158092381e+214</InitialValue>
      <ValueTypes>
        <ValueMapping>
          <Enabled>true</Enabled>
          <Index>0</Index>
          <ArraySelection>0</ArraySelection>
          <StepValueType>2</StepValueType>
        </ValueMapping>
      </ValueTypes>
      <DoubleValues>
        <Value>0.540302306</Value>
      </DoubleValues>
      <LongValues/>
      <ArrayValues/>
      <StringValues/>
    </ValueContainer>
    <Attributes>
      <Attribute ID='b7eac7fa-0f75-4a39-aa60-917bae3e1370'>
        <Name>Continuous</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>0</Type>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Type>0</Type>
            <IntegerValue>1</IntegerValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='0bb79e55-eac0-4f4a-9f32-7a8913561c18'>
        <Name>Output</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>0</Type>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Type>0</Type>
            <IntegerValue>1</IntegerValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='227bf81e-27fb-43bd-9a47-c1cb42748393'>
        <Name>Published</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>0</Type>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Type>0</Type>
            <IntegerValue>1</IntegerValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='0e75c10b-06c8-4be8-8b48-038666e11cd2'>
        <Name>ParameterSetID</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>2</Type>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Type>2</Type>
            <StringValue>f25ac726-1d97-413f-babf-0dde2b9ec3e5</StringValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='3b63c63c-4c93-4bab-a824-041d17fcce38'>
        <Name>Dirty</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>0</Type>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Type>0</Type>
            <IntegerValue>1</IntegerValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='c7aea040-efbc-4889-866c-a3e9b3f0b931'>
        <Name>Source</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>2</Type>
            <Name>MELMEDEX</Name>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Name>MELMEDEX</Name>
            <Type>2</Type>
            <StringValue>MELMEDEX</StringValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
      <Attribute ID='47e4887e-a9ac-400d-9ad2-34e07bc188fc'>
        <Name>Name</Name>
        <AttributeTemplate>
          <AttributeValueType>
            <Type>2</Type>
            <Name>MELMEDEX</Name>
          </AttributeValueType>
        </AttributeTemplate>
        <AttributeValueBases>
          <AttributeValueBase>
            <Name>MELMEDEX</Name>
            <Type>2</Type>
            <StringValue>COSXPYPZ</StringValue>
          </AttributeValueBase>
        </AttributeValueBases>
      </Attribute>
    </Attributes>
  </Parameter>

  <ConfigurationManager/>

</ParameterManager>
", Encoding.ASCII);

            // Resume reads the file back into paramMgr. It runs after WriteAllText has finished,
            // so the file is complete when it is read.
            paramMgr.Resume(tempPath);

            // The file is only needed for the Resume call. Deleting it here, while the lock is
            // still held, means the next caller starts with no leftover file at the shared path.
            File.Delete(tempPath);
            }
        }
        
        
        /// <summary>
        /// Builds the whole cell in one pass. It prepares the parameter set, creates the session
        /// context, creates a data object for each parameter, adds the context and model objects,
        /// adds the container to the project, and finally connects the evaluation container and the
        /// DOE model. Later steps use values produced by earlier ones: paramSet, contextName,
        /// container, tempContainer and doeObject. Reordering these blocks would hand a step a
        /// value that does not exist yet.
        /// </summary>
        public void Execute(IFullContext context)
        {
           
            // Creates the data container that every data object below is built into. It is only
            // registered with the project later, through AddContainer.
            DataObjectContainer container = Addin.CreateDXDataContainer("Melmedex.DesignXplorer.Commands.Addin:DOE");
            
            // Declared outside the braces and the lock so that the parameter set prepared under
            // the lock is still reachable when the session context is set up after it is released.
            IParameterSetItf paramSet;
            {
                // The parameter manager is created, resumed, edited and duplicated while
                // Addin.Locker is held throughout. ResumeDemoModeParameters locks the same object
                // again, which is allowed because the thread already owns the lock.
                lock (Addin.Locker)
                {
                    //create a new ParameterSet
                    var paramMgr = new ParameterManagerItf() as IParameterManagerItf;
                    // Must run before AllParameters is read; until then the new manager holds none
                    // of the demo parameters.
                    ResumeDemoModeParameters(paramMgr);
                    
                    // First update parameter texts to match the pattern expected by DX
                    // using CAE parameter captions in parameter set
                    IParameterSetItf parameterSet = paramMgr.AllParameters;

                    // Walks the parameters in the order AllParameters gives them and gives each
                    // one a sequential id. For example, index 0 gets "P1" and index 5 gets "P6",
                    // so the ids follow this iteration order rather than the ExpressionID values
                    // in the XML.
                    for (int i = 0; i < parameterSet.Count; i++)
                    {
                        // retrieve caption
                        IParameterItf parameter = parameterSet[i];
                        string caption = parameter.Caption;

                        // assign CAD parameter id
                        string id = string.Format("P{0}", i + 1);

                        // assign lookup ID
                        parameter.AddOrChangeAttribute("immutableID", "immutableID", id);
                        // Every parameter gets the same fixed ManagedParameter string, in the same
                        // way the immutableID attribute is added or changed just above. The name
                        // is passed twice, as in each AddOrChangeAttribute call in this loop.
                        parameter.AddOrChangeAttribute("ManagedParameter", "ManagedParameter", "DUMMY_GUID_FOR_UNIT_TEST_P");

                        // assign ProjectDisplayText
                        parameter.AddOrChangeAttribute("ProjectDisplayText", "ProjectDisplayText", caption);
                        // Replaces the caption with one built from the sequential id and the
                        // original caption. Any later read of parameter.Caption sees the built
                        // form, not the plain caption.
                        parameter.Caption = UnmanagedParameterSynchronizer.BuildParameterCaption(id, caption);
                                        
                        //add workbench cae attributes
                        parameter.AddOrChangeAttribute("WB2Quantity", "WB2Quantity", string.Empty);
                        // Both WB2 attributes are set to empty strings, so each parameter has them
                        // present but without quantity or unit text.
                        parameter.AddOrChangeAttribute("WB2Units", "WB2Units", string.Empty);
                    }
                    // From here on the command works with the result of Duplicate rather than with
                    // AllParameters. The session context and the data objects below all take
                    // paramSet.
                    paramSet = parameterSet.Duplicate();
                    // Reorder is applied to the duplicated set before ranges are set and before
                    // the data objects are created. The index order used in the loop further down
                    // is therefore the order after Reorder.
                    paramSet.Reorder();
                    // Called while Addin.Locker is still held. It acts on the input parameters of
                    // the duplicated set before that set is given to the session context.
                    ParameterSetHelper.SetDefaultRangeToInputParametersNoLock(paramSet);
                }
            }

            // A new GUID string per run, so each execution gets its own session key. The same
            // string is passed to Addin.SessionManager.Add, to every parameter data object and to
            // CreateNewMetaModel, which is how they refer to one session.
            var contextName = Guid.NewGuid().ToString();
            // Registers the session under contextName. The returned context is then configured
            // with preferences, the parameter set and a time stamp helper before any data object
            // is created.
            var dxContext = Addin.SessionManager.Add(contextName);
            // Preferences come from the shared PreferencesHelper singleton instead of from the
            // command parameters.
            dxContext.Preferences = Singleton<PreferencesHelper>.Instance.GetDXPreferences();
            // The session holds the duplicated and reordered set. The data objects created below
            // read from the same paramSet.
            dxContext.ParameterSet = paramSet;
            
            {
                var helper = new TimeStampProviderHelper();
                // Each session gets its own new TimeStampProviderHelper instance; none is shared
                // between runs.
                dxContext.TimeStampProviderHelper = helper;
            }
            
            //add parameters to container
            {
            // The count is taken once, before the loop. The loop bound is therefore fixed at the
            // size of paramSet as it stands here.
            int parametersCount;
                IParameterItf parameter;
                // Read before the lock is taken. The parameter accesses inside the loop are made
                // while Addin.Locker is held.
                parametersCount = paramSet.Count;
                lock (Addin.Locker)
                {
                    for (int paramIndex = 0; paramIndex < parametersCount; ++paramIndex)
                    {
                        // Indexes paramSet, so paramIndex follows the order left by Reorder, not
                        // the order of AllParameters.
                        parameter = paramSet[paramIndex];

                        // IsInput chooses the kind of data object. In this layout X, Y and Z use
                        // the Input-access template and the other three use the Output-access one,
                        // so the loop creates three objects of each kind.
                        if (parameter.IsInput())
                        {
                            // The new object is not kept in a variable; container is passed to the
                            // constructor. The input object gets an extra true argument that the
                            // output constructor does not take. Its immutable id comes from
                            // Addin.GetParamImmutableIdFromIParameterItf, read from the parameter
                            // edited earlier.
                            new InputParameterDataObject(parameter, Addin.GetParamImmutableIdFromIParameterItf(parameter), paramSet.ID, contextName, container, true);
                        }
                        else
                        {
                            // Same arguments as the input case except the final flag: the
                            // parameter, its immutable id, the parameter set ID, the session name
                            // and the container.
                            new OutputParameterDataObject(parameter, Addin.GetParamImmutableIdFromIParameterItf(parameter), paramSet.ID, contextName, container);
                        }
                    }
                }
            }

            //add parametric context
            var currentOptimizationContext = new ParametricContextDataObject(dxContext, "ParametricContext", container, true);
            
            //add method
            var dxModel = Addin.CreateNewMetaModel(enumMetaModelNature.MonteCarlo, contextName);
            // Name is passed as the model name. The meta model was just created with the Monte
            // Carlo nature and the same contextName as the session and the parameter objects.
            var doeObject = new DOEModelDataObject(dxModel, container, Name, contextName);

            //add container
            DataContainerReference tempContainer = context.Project.AddContainer(container, Name, "DesignXplorer_MagicKey");

            //set up the method input/output
            var evalContainer = Addin.CreateEvaluationContainer(context, tempContainer) as EvaluationContainer;
            // The DOE object's data reference is needed twice: to look up its persistent id and to
            // set up the evaluation container.
            var dataRef = doeObject.GetDataReference();
            // The persistent id is looked up only after the container holding doeObject has been
            // added to the project by AddContainer above.
            PersistentDataId doeId = context.Project.GetPersistentId(dataRef);
            

            // The model is registered with the parametric context under the persistent id obtained
            // just above, so it must come after that lookup.
            currentOptimizationContext.AddModel(doeObject, doeId);
            // Runs after the model has been added to the parametric context and before the
            // evaluation container is set up with the same data reference.
            doeObject.RetrieveParent(context);

            // Connects the evaluation container created from tempContainer to the DOE object's
            // data reference.
            evalContainer.Setup(context, dataRef);
           
            // Updates the DOE object's state once it has been added to the context, attached to
            // its parent and connected to the evaluation container.
            doeObject.RefreshState_OnInsert();

            // Reports the project container reference returned by AddContainer, not the
            // DataObjectContainer object built at the start.
            CreatedContainer.SetIfNotNull(tempContainer);

            // Called last, with null as the second argument, after the output has been set and
            // every object above is in place.
            doeObject.SetMethod(context, null);


        }


    }
}
