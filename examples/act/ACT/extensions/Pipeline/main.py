# The callbacks of the workflow's tasks, called when the project updates a task.
def produce(task):
    # The numbers 1..Count, shown on the task and handed to the tasks downstream.
    made = ",".join(str(i) for i in range(1, task.Properties["Count"].Value + 1))
    task.Properties["Made"].Value = made
    task.TransferData["Numbers"] = made

def reset(task):
    # The numbers made are gone.
    task.Properties["Made"].Value = ""
    task.TransferData.Clear()

def report(task, report):
    # The project's report shows the numbers made.
    report.AddReportText("Numbers").Text = "Made: " + task.Properties["Made"].Value

def edit(task):
    # The task's Edit... (its cell's menu): the task is set to make twice as many numbers.
    task.Properties["Count"].Value = 2 * task.Properties["Count"].Value
    # The task is changed: the tasks downstream are told (their source is modified).
    task.SignalModified()

def consume(task):
    # The sum of the numbers the source tasks made.
    total = 0
    for source in task.SourceTasks:
        total += sum(int(n) for n in source.UserTask.TransferData["Numbers"].split(","))
    task.Properties["Sum"].Value = total
    task.TransferData["Sum"] = total

# The task whose update runs a solver program (its rsmjob): the input file holds the sum of 1..Count,
# which the solver writes to its output as the parameter SUM.
from System.IO import File

def show_sum(task, total):
    task.Properties["Sum"].Value = total
    task.TransferData["Sum"] = total

def solve_here(task):
    # Updated in the project's process (update option Local).
    show_sum(task, sum(range(1, task.Properties["Count"].Value + 1)))

def write_input(task, inputFiles):
    File.WriteAllText(inputFiles[0], "SUM = " + "+".join(str(i) for i in range(1, task.Properties["Count"].Value + 1)) + "\n")

def job_done(task, outputFiles):
    return File.Exists(outputFiles[0]) and "SUM" in File.ReadAllText(outputFiles[0])

def job_cancelled(task, inputFiles, outputFiles):
    # The update was stopped before the solver's output came back.
    show_sum(task, -1)

def read_output(task, outputFiles):
    for line in File.ReadAllLines(outputFiles[0]):
        if "PARAMETER SUM =" in line:
            show_sum(task, int(float(line.split("=")[1])))

# The wizard's steps: what each shown or updated step did, in order.
wizard_steps = []

def wizard_show(step):
    wizard_steps.append("show " + step.Name)

def wizard_update(step):
    wizard_steps.append("update " + step.Name)
